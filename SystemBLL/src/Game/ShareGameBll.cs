/*
 * Manages the shareGame table, which links a game to a group. It can check whether a pair exists,
 * insert a pair, and delete rows by game, by group or by both. Each method builds its SQL and runs
 * it through SystemDAL.DAL, returning a count or flag.
 */
using System.Text;
using System.Data;
using SystemModel.Game;
using System.Data.SqlClient;
namespace SystemBLL.Game
{
    public class ShareGameBll
    {
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public static int DeleteData(ShareGameModel shareModel)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("delete from shareGame ");
            sb.Append(" where ");

            // A zero id drops its filter. With both ids at 0 nothing is deleted, since the
            // condition would be only "1=1".
            if (shareModel.gameID == 0 && shareModel.groupID == 0)
            {
                return 0;
            }
            // With only gameID set, every group's link to that game is removed. With only groupID
            // set, every game in that group is unlinked.
            if (shareModel.gameID != 0)
            {
                sb.AppendFormat("gameID={0} and ", shareModel.gameID);
            }
            if (shareModel.groupID != 0)
            {
                sb.AppendFormat("groupID={0} and ", shareModel.groupID);
            }
            // "1=1" gives the trailing "and" of the last filter a right-hand side.
            sb.Append(" 1=1 ");
            return SystemDAL.DAL.ExecuteNonQuery(sb.ToString());
        }
        /// <summary>
        /// 查找该群内是否存在此游戏
        /// </summary>
        public static bool Exists(ShareGameModel shareModel)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from shareGame where");
            strSql.Append(" gameID=@gameID and ");
            // Both ids must match, so this checks one exact game and group pair.
            strSql.Append(" groupID=@groupID ");
            SqlParameter[] parameters = {
					new SqlParameter("@gameID", shareModel.gameID),
					new SqlParameter("@groupID", shareModel.groupID)			};

            return SystemDAL.DAL.Exists(strSql.ToString(), parameters);

        }
        /// <summary>
        /// Adds the pair without checking for an existing one, so a duplicate is prevented only if
        /// the caller checks Exists first.
        /// </summary>
        public static int InsertData(ShareGameModel shareModel)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into shareGame(");
            strSql.Append("gameID,groupID)");
            strSql.Append(" values (");
            strSql.Append("@gameID,@groupID)");
            strSql.Append(";select @@IDENTITY");
            SqlParameter[] parameters = {
					new SqlParameter("@gameID", SqlDbType.Int,4),
					new SqlParameter("@groupID", SqlDbType.Int,4)			};
            // The values are assigned by index, so they must follow the order of the parameter
            // array: gameID first, then groupID.
            parameters[0].Value = shareModel.gameID;
            parameters[1].Value = shareModel.groupID;

            return SystemDAL.DAL.ExecuteNonQuery(strSql.ToString(), parameters);
        }
    }
}
