/*
 * Checks whether an entity in memory still matches its stored row by reading only that row's
 * RowVersion. LoadMinDmo builds a bare T holding just the ID and the stored RowVersion, and
 * EnsureStateSame returns true only when that value equals the RowVersion the entity already
 * carries.
 */
using System;
using System.Linq;
using WeighBusiness.BO;
using WeighBusiness.Utils.SqlUtils;
using System.Data.SqlClient;
using System.Data.Common;
using Utils.Datas;

namespace WeighBusiness.BL
{
    public static class EntityBL
    {

        /// <summary>
        /// 加载一个对象值中只有编号和唯一标识码的对象
        /// </summary>
        public static T LoadMinDmo<T>(string tableName, long id) where T : Entity, new()
        {
            string sql = "select RowVersion from {0} where id={1}".FormatWith(tableName, id);
            var rowVersion = SqlHelperEx.DoQuery<int>(sql, obj => (int)obj);
            T entity = new T();
            entity.ID = id;
            entity.RowVersion = rowVersion;
            return entity;
        }
        public static bool EnsureStateSame<T>(T dmo) where T : Entity, new()
        {
            T tempEntity = LoadMinDmo<T>(dmo.TableName, dmo.ID);
            return tempEntity.RowVersion == dmo.RowVersion;
        }


    }
}
