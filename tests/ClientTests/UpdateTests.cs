/*
 * Checks LoginUtil against an ErpStandIn: InitRpc comes first, a successful Login leaves the
 * session usable for later RpcFacade calls, and a failed one returns the server's message.
 */
using System.Collections.Generic;
using Forks.JsonRpc.Client;
using Forks.JsonRpc.Client.Data;
using Update.Utils;
using Xunit;

namespace ClientTests
{
    public class UpdateTests
    {
        [Fact]
        public void LoginOpensASessionForLaterCalls()
        {
            using (new ErpStandIn())
            {
                LoginUtil.InitRpc();
                string error;
                Assert.True(LoginUtil.Login("1001", "123", out error));
                Assert.Equal(string.Empty, error);
                // Called with no arguments after login; three user rows come back only because the
                // session is open.
                var users = RpcFacade.Call<List<RpcObject>>("/MainSystem/B3_SolneRex/Rpcs/RpcFun/GetWpfUserInfoRowVersion", new object[] { });
                Assert.Equal(3, users.Count);
            }
        }

        [Fact]
        public void WrongPasswordGivesTheServersMessage()
        {
            using (new ErpStandIn())
            {
                LoginUtil.InitRpc();
                string error;
                Assert.False(LoginUtil.Login("1001", "wrong", out error));
                Assert.Equal("用户名或密码错误", error);
            }
        }
    }
}
