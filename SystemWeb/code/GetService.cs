/*
 * Web methods called by the game-server client. Each authenticates the userid and key pair through
 * UserInfoBLL.getUserID, where 0 means rejection, and reports status through the ref msg string.
 * One returns the merchant's games, filtered by type and host. The other rebuilds install
 * information for a single game after confirming that the game belongs to the caller.
 */
using System;
using System.Data;
using System.Web.Services;
using SystemBLL.Game;
using SystemBLL.Template;
using SystemBLL.User;
using SystemModel.Game;
using SystemModel.Template;
using SystemModel.User;

/// <summary>
/// GamePay 客户端调用的服务：分区列表、分区安装信息
/// </summary>
[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class GetService : WebService
{
    /// <summary>
    /// 获取本机（ipaddress）上该商户的传奇/传世分区
    /// </summary>
    [WebMethod]
    public DataSet getGameList(string userid, string key, string ipaddress, ref string msg)
    {
        int uid = UserInfoBLL.getUserID(userid, key);
        if (uid == 0)
        {
            msg = "用户名或密钥错误";
            return null;
        }
        GameInfoModel gmod = new GameInfoModel();
        gmod.userID = uid;
        DataSet ds = GameInfoDLL.GetGames(gmod);
        // Select() returns a separate row array, so removing rows from the table inside the loop
        // does not break the enumeration. A row is kept only for gameType 1 or 2, and, when
        // ipaddress is given, only if host equals it exactly. An empty ipaddress keeps every host.
        foreach (DataRow dr in ds.Tables[0].Select())
        {
            string gameType = dr["gameType"].ToString();
            if ((gameType != "1" && gameType != "2") || (!string.IsNullOrEmpty(ipaddress) && dr["host"].ToString() != ipaddress))
            {
                ds.Tables[0].Rows.Remove(dr);
            }
        }
        msg = "OK";
        return ds;
    }

    /// <summary>
    /// 获取分区的安装信息（与添加分区时发送给客户端的一致）
    /// </summary>
    [WebMethod]
    public string getInstallGameInfo(string userid, string key, int gameId, ref string msg)
    {
        int uid = UserInfoBLL.getUserID(userid, key);
        if (uid == 0)
        {
            msg = "用户名或密钥错误";
            return "";
        }
        GameInfoModel gmod = GameInfoDLL.GetModel(gameId);
        // A game owned by another merchant gets the same not-found message as a missing game.
        if (gmod == null || gmod.userID != uid)
        {
            msg = "分区不存在";
            return "";
        }
        TemplateModel tempMod = TemplateBLL.Temp_GetModel(gmod.TempletID);
        UserInfoModel uModel = UserInfoBLL.GetModel(uid);
        msg = "ok";
        return UserApp_CopyServer.InstallInfo(uModel, gmod.gamePath, tempMod, userid);
    }
}
