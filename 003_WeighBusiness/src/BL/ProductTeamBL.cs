/*
 * Keeps the local production team table and its output detail table in step with the server.
 * SyncProductTeam asks the server over RPC for each team's ID, RowVersion and fields, and compares
 * them with the local IDs and versions from GetProductTeamRowVersion. It deletes local teams that
 * changed or vanished, fetches output details for new or changed teams in a second RPC, and writes
 * teams and details together through Insert. Every write method opens its own SqlHelperEx
 * transaction, and a team's row is deleted together with its output details. GetProductTeam reads
 * one team back by employee.
 */
using FirebirdSql.Data.FirebirdClient;
using Forks.JsonRpc.Client;
using System;
using System.Collections.Generic;
using System.Linq;
using WeighBusiness.BO;
using WeighBusiness.Utils;
using WeighBusiness.Utils.SqlUtils;
using FireBirdUtil.SqlUtils;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Configuration;
using Utils;

namespace WeighBusiness.BL
{
    public static class ProductTeamBL
    {
        /// <summary>
        /// Reads only ID and RowVersion for the sync comparison; an empty table yields an empty
        /// list, and int.Parse throws if a column holds a null or non-integer value.
        /// </summary>
        public static List<ProductTeam> GetProductTeamRowVersion()
        {
            var dt = SqlHelperEx.DoQuery("select ProductTeam_ID,RowVersion from {0}".FormatWith(TableNames.生产班组));
            if (dt.Rows.Count == 0)
            {
                return new List<ProductTeam>();
            }
            else
            {
                List<ProductTeam> teams = new List<ProductTeam>();
                ProductTeam team;
                foreach (DataRow dr in dt.Rows)
                {
                    team = new ProductTeam();
                    team.ProductTeam_ID = int.Parse(dr[0].ToString());
                    team.RowVersion = int.Parse(dr[1].ToString());
                    teams.Add(team);
                }
                return teams;
            }
        }

        /// <summary>
        /// Writes all teams, then all output details, inside one transaction; a failed statement
        /// that reports an error rolls back everything written so far and throws an
        /// ApplicationException with that message.
        /// </summary>
        public static void Insert(List<ProductTeam> teams, List<ProductTeamOutDetail> outDetails)
        {
            using (SqlHelperEx helper = new SqlHelperEx())
            {
                helper.CreateTransaction();
                bool success = false;
                string error;
                string strSql;

                if (teams.Count() > 0)
                {
                    foreach (var team in teams)
                    {
                        // A missing Employee_ID is written as the literal text null rather than a
                        // number.
                        strSql = InsertUtil.GetInsertSql(TableNames.生产班组,
                            new string[] { "ProductTeam_ID","Name", "ProduceType", "Employee_ID", "RowVersion" },
                            new string[] { team.ProductTeam_ID.ToString(), team.Name, team.ProduceType, team.Employee_ID == null ? "null" : team.Employee_ID.Value.ToString(), team.RowVersion.ToString() });
                        helper.ExecuteNonQuery(strSql, out success, out error);
                        if (!success && !string.IsNullOrEmpty(error))
                        {
                            helper.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }

                if (outDetails.Count() > 0)
                {
                    foreach (var detail in outDetails)
                    {
                        strSql = InsertUtil.GetInsertSql(TableNames.生产班组产出明细,
                            new string[] { "ProductTeam_ID", "Goods_ID", "DetailID" },
                            new string[] { detail.ProductTeam_ID.ToString(), detail.Goods_ID.ToString(), detail.DetailID.ToString() });

                        helper.ExecuteNonQuery(strSql, out success, out error);
                        if (!success && !string.IsNullOrEmpty(error))
                        {
                            helper.Rollback();
                            throw new ApplicationException(error);
                        }
                    }
                }

                // success holds the result of the last statement run; when both lists are empty no
                // statement runs, success stays false and the empty transaction is rolled back.
                if (success == false)
                {
                    helper.Rollback();
                }
                else
                {
                    helper.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes one team and then, only if that worked, its output details, in one transaction
        /// so both go or neither; returns the error text of the last statement run for the caller
        /// to check.
        /// </summary>
        public static string Delete(long ID)
        {
            bool success;
            string error;
            using (SqlHelperEx helper = new SqlHelperEx())
            {
                helper.CreateTransaction();

                string strSql = SqlUtil.GetDeleteSql(TableNames.生产班组, " where ProductTeam_ID=" + ID.ToString());
                helper.ExecuteNonQuery(strSql, out success, out error);

                if (success)
                {
                    strSql = SqlUtil.GetDeleteSql(TableNames.生产班组产出明细, " where ProductTeam_ID=" + ID.ToString());
                    helper.ExecuteNonQuery(strSql, out success, out error);
                }

                if (!success)
                    helper.Rollback();
                else
                    helper.Commit();
            }
            return error;
        }

        public static void SyncProductTeam()
        {
            // Without a Domain_ID app setting the method does nothing; otherwise the ID is parsed
            // to long and passed to the server, so a non-numeric value throws.
            string domainID = System.Configuration.ConfigurationManager.AppSettings["Domain_ID"];
            string url = "/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/GetProductTeamRowVersion";

            if (!string.IsNullOrEmpty(domainID))
            {
                // Each server tuple is read as team ID, RowVersion, Name, ProduceType and
                // Employee_ID, matching how the fields are copied into ProductTeam further down.
                var serProductTeamVersion = RpcFacade.Call<List<Tuple<long?, int?, string,string,long?>>>(url, long.Parse(domainID));
                var localProductTeamVersion = ProductTeamBL.GetProductTeamRowVersion();

                var needInsertProductTeamID = new List<long?>();

                var needDeleteProductTeamID = new List<long?>();

                if (serProductTeamVersion.Count > 0)
                {
                    if (localProductTeamVersion.Count() > 0)
                    {
                        foreach (var teamVersion in serProductTeamVersion)
                        {
                            long? team_ID = teamVersion.Item1;
                            var localTeamVersion = localProductTeamVersion.Where(x => x.ProductTeam_ID == team_ID);

                            // A team present on both sides with a different version is deleted and
                            // later re-inserted; for example, local team 5 at version 2 against
                            // server version 3 ends in the delete list, while matching versions
                            // leave the row untouched.
                            if (localTeamVersion.Count() > 0 && localTeamVersion.FirstOrDefault().RowVersion != teamVersion.Item2)
                            {
                                needDeleteProductTeamID.Add(teamVersion.Item1);
                            }
                            else if (localTeamVersion.Count() <= 0)
                            {
                                needInsertProductTeamID.Add(team_ID);
                            }
                        }

                        // Local teams whose ID the server no longer lists are removed right away.
                        foreach (var oldVersion in localProductTeamVersion)
                        {
                            if (serProductTeamVersion.Any(x => x.Item1 == oldVersion.ProductTeam_ID) == false)
                            {
                                ProductTeamBL.Delete(oldVersion.ProductTeam_ID);
                            }
                        }
                    }
                    else
                    {
                        // With an empty local table every server team is inserted.
                        serProductTeamVersion.ForEach(x => needInsertProductTeamID.Add(x.Item1));
                    }

                    if (needDeleteProductTeamID.Count() > 0)
                    {
                        foreach (var del_ID in needDeleteProductTeamID)
                        {
                            string errDel = ProductTeamBL.Delete(del_ID.Value);
                            if (!string.IsNullOrEmpty(errDel))
                            {
                                throw new ApplicationException(errDel);
                            }
                            // The deleted ID joins the insert list so the team is rebuilt from the
                            // server's current name, type, employee and details.
                            needInsertProductTeamID.Add(del_ID);
                        }
                    }

                    if (needInsertProductTeamID.Count > 0)
                    {
                        string url1 = "/MainSystem/B3_SolneRex/Rpcs/B3CowButcherManageRpc/GetProductTeamOutDetailData";

                        // The second RPC receives the IDs to insert and returns tuples of team ID,
                        // goods ID and detail ID for their output details.
                        var serDetail = RpcFacade.Call<List<Tuple<long?, long?, long?>>>(url1, (needInsertProductTeamID.ToArray()));

                        var teams = new List<ProductTeam>();
                        var outDetails = new List<ProductTeamOutDetail>();

                        foreach (var teamID in needInsertProductTeamID)
                        {
                            ProductTeam team = new ProductTeam();
                            team.ProductTeam_ID = teamID.Value;
                            // First() finds a match because every ID in the insert list came from
                            // the server list; a null RowVersion from the server would throw at
                            // .Value.
                            var first=serProductTeamVersion.Where(x=>x.Item1==teamID).First();
                            team.RowVersion =first.Item2.Value;
                            team.Name =first.Item3;
                            team.ProduceType = first.Item4;
                            team.Employee_ID =first.Item5;
                            teams.Add(team);
                        }

                        if(serDetail.Count()>0)
                        {
                            foreach (var detail in serDetail)
                            {
                                var outDetail = new ProductTeamOutDetail();
                                outDetail.ProductTeam_ID = detail.Item1.Value;
                                outDetail.Goods_ID = detail.Item2.Value;
                                outDetail.DetailID = detail.Item3.Value;
                                outDetails.Add(outDetail);
                            }
                        }                       

                        // Teams and details go through one Insert call, so a write that fails with
                        // an error rolls back both.
                        ProductTeamBL.Insert(teams,outDetails);
                    }
                }
                else
                {
                    // An empty server list clears both local tables.
                    ProductTeamBL.Delete();
                }
            }
        }

        #region Clear 清空班组记录
        /// <summary>
        /// Clear 清空班组记录
        /// </summary>
        /// <returns></returns>
        public static string Delete()
        {
            // Empties the team table and, only if that succeeded, the output detail table, in one
            // transaction; returns the error text of the last statement run.
            bool success;
            string error;
            using (SqlHelperEx helper = new SqlHelperEx())
            {
                helper.CreateTransaction();

                string strSql = SqlUtil.GetDeleteSql(TableNames.生产班组);
                helper.ExecuteNonQuery(strSql, out success, out error);

                if (success)
                {
                    strSql = SqlUtil.GetDeleteSql(TableNames.生产班组产出明细);
                    helper.ExecuteNonQuery(strSql, out success, out error);
                }

                if (!success)
                    helper.Rollback();
                else
                    helper.Commit();
            }
            return error;
        }
        #endregion

        #region GetProductTeam
        public static ProductTeam GetProductTeam(long? employeeId)
        {
            // A null employeeId puts Employee_ID = null into the query, which in SQL matches no
            // row, so the method returns null.
            var dt = SqlHelperEx.DoQuery("select ProductTeam_ID,Name,ProduceType from {0} where Employee_ID = {1}".FormatWith(TableNames.生产班组, employeeId == null ? "null" : employeeId.Value.ToString()));
            if (dt.Rows.Count > 0)
            {
                // Only the first matching row is turned into a team; RowVersion and Employee_ID
                // are left unset.
                foreach (DataRow dr in dt.Rows)
                {
                    var team = new ProductTeam
                    {
                        ProductTeam_ID = int.Parse(dr[0].ToString()),
                        Name = dr[1].ToString(),
                        ProduceType = dr[2].ToString(),
                    };
                    return team;
                }
            }
            return null;
        }
        #endregion
    }
}
