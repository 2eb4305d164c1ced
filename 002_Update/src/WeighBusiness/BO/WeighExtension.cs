/*
 * Turns a local Weigh into the ClientWeigh sent to the weigh terminal service, using values from
 * Config and the current user.
 */
using System;
using System.Linq;
using Update.WeighTerminalService;
using Update.Utils;

namespace WeighBusiness.BO
{
    public static class WeighExtension
    {
        public static ClientWeigh ToClientWeigh(this Weigh weigh)
        {
            // Null detail weights count as 0; for example, 10, null and 5.5 give 15.5, and no
            // details give 0.
            decimal allWeight = weigh.Details.Sum(x => x.Weight ?? 0);

            // Uses the first detail's time, or the creation time when there are no details.
            DateTime? weighTime = weigh.Details.Count > 0 ? weigh.Details.ElementAt(0).WeighTime : weigh.CreateDateTime;

            ClientWeigh ret = new ClientWeigh()
            {
                Terminal_ID = Config.TerminalID,
                TerminalWeigh_ID = weigh.ID,
                TerminalUser_Name = WeighBusiness.BL.UserBL.CurrentUser.ERP_User_Name,
                AccountingUnit_ID = Config.AccountingUnit_ID,
                Workshop = Config.Workshop,
                WeighTime = weighTime,
                Car_ID = weigh.Car_ID,
                CarNumber = weigh.CarNumber,
                Number = weigh.Number,
                Weight = allWeight
            };
            return ret;
        }
    }
}
