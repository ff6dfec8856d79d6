/*
 * Lets a logged-in user resend an amount to a player account in one of their games. The first load
 * binds the user's games to a dropdown, and selecting one reads its yuanbao column into useryb.
 * Submit checks the inputs, loads the game and the user, and, for any game type other than 3,
 * builds a ^-separated message from the game's template flags, the amount, a gift percentage and a
 * hash of the user's key. ClientServer sends that message to the game's host and port over TCP,
 * records the outcome through YbStateBLL.InsertData and reports success or failure.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Sockets;
using System.Text;
using SystemComm;
using System.Net;
using com.ralvatec.utils;
using SystemModel.Game;
using SystemBLL.Game;
using SystemModel.User;
using SystemBLL.User;
using SystemBLL.Template;
using SystemModel.Template;
using SystemModel.Order;
using SystemBLL.Order;

public partial class UserApp_sendMoneyPage : BasePage
{
    /// <summary>
    ///游戏币余额
    /// </summary>
    public int useryb = 0;


    /// <summary>
    /// Filled in two stages on one instance. The submit handler sets the descriptive fields, then
    /// ClientServer sets state from the reply and inserts the record.
    /// </summary>
    private YbStateModel stateEntity = new YbStateModel();
    protected void Page_Load(object sender, EventArgs e)
    {
        this.CheckUser();
        if (!IsPostBack)
        {
            GameList();//游戏列表
            // The gift percentage starts at 0, so unless it is edited the total equals the amount.
            giftScale.Text = "0";
        }
    }
    /// <summary>
    /// 游戏列表
    /// </summary>
    private void GameList()
    {
        GameInfoModel gameInfoEntity = new GameInfoModel();

        gameInfoEntity.userID = userID;
        DataSet dsGames = GameInfoDLL.GetGames(gameInfoEntity);
        myserver.DataSource = dsGames.Tables["ds"];
        myserver.DataTextField = "gameName";
        myserver.DataValueField = "id";
        myserver.DataBind();
        // The 0 entry means no game is selected, and submit rejects it.
        myserver.Items.Insert(0, new ListItem("---所有分区---", "0"));

    }
    /// <summary>
    /// 选择游戏
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void server_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A positive id reloads that game for this user and shows its yuanbao balance through
        // useryb.
        if (int.Parse(myserver.SelectedValue.Trim()) > 0)
        {
            int id = int.Parse(myserver.SelectedValue.Trim());
            GameInfoModel gameInfoEntity = new GameInfoModel();
            gameInfoEntity.userID = userID;
            gameInfoEntity.id = id;
            DataSet dsGames = GameInfoDLL.GetGames(gameInfoEntity);
            if (dsGames.Tables[0].Rows.Count > 0)
            {
                useryb = int.Parse(dsGames.Tables[0].Rows[0]["yuanbao"].ToString());
            }

        }
    }

    /// <summary>
    /// 补单
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        if (myserver.SelectedValue == "0")
        {
            Msg("请先选择游戏分区");
            goBack();

        }
        if (username.Text.Trim() == "")
        {
            Msg("请输玩家账号");
            goBack();
        }

        if (money.Text.Trim() == "")
        {
            Msg("请输入补发的金额");
            goBack();
        }

        int money_sum = 0;

        // When the text is not a whole number, TryParse leaves money_sum at 0.
        if (!int.TryParse(money.Text, out money_sum))
        {
            Msg("金额格式错误");
            goBack();
        }
        // The game is loaded by id alone, while the dropdown was filled using the user's id.
        GameInfoModel gameInfoEntity = GameInfoDLL.GetModel(Convert.ToInt32(myserver.SelectedValue));
        TemplateModel tempEntity = new TemplateModel();
        TemplateSQLModel sqlTemp = new TemplateSQLModel();

        UserInfoModel userModel = UserInfoBLL.GetModel(userID);

        //补发日志
        stateEntity.userID = userID;
        stateEntity.gameID = gameInfoEntity.id;
        stateEntity.gameUser = username.Text;
        stateEntity.orderNo = "";
        stateEntity.orderDate = DateTime.Now;
        stateEntity.type = "GM补发";
        stateEntity.sendCode = "";
        stateEntity.price = money_sum;
        stateEntity.state = 1;
        stateEntity.createDate = DateTime.Now;

        string wyzf = tempEntity.wyzf;//输出模板
        // For game type 3 nothing is sent or logged, and no message is shown.
        if (gameInfoEntity.gameType != 3)
        {
            //区服判断
            tempEntity = TemplateBLL.Temp_GetModel(gameInfoEntity.TempletID);

            SystemModel.Sys.PayModel pModel = new SystemModel.Sys.PayModel();
            pModel.payType = 1;
            pModel.gameID = gameInfoEntity.id;
            DataSet dsGame = SystemBLL.Sys.PayBLL.GetPayGameInfo(pModel);//支付表gameName 游戏端分类名称

            //商品赠送几率
            int rate=0;
            int.TryParse(giftScale.Text, out rate);
            // Integer arithmetic. An amount of 250 at rate 10 adds 250*10/100 = 25, for a total of
            // 275. The division truncates, so 15 at rate 10 adds only 1.
            int totalPoint = money_sum*rate/100 + money_sum;

            // Fields are joined with ^ in this fixed order: key, game path, account, amount,
            // total, gift amount, integration amount, incentive flag, type label, hash, game name.
            // Reordering changes what the receiver finds at each position.
            StringBuilder strInfo = new StringBuilder();
            strInfo.Append(userModel.secretkey + "^");
            strInfo.Append(gameInfoEntity.gamePath + "^");
            strInfo.Append(username.Text.Trim() + "^");
            strInfo.Append(money_sum + "^");
            strInfo.Append(totalPoint + "^");

            // The gift and integration fields carry the amount when the template enables them, and
            // 0 otherwise.
            if (tempEntity.IsPresentation == 1) //开启礼包
            {
                strInfo.Append(money_sum + "^");
            }
            else
            {
                strInfo.Append("0" + "^");
            }

            if (tempEntity.IsIntegration == 1)
            {
                strInfo.Append(money_sum + "^");
            }
            else
            {
                strInfo.Append("0" + "^");
            }
            strInfo.Append(tempEntity.IsIncentivegift + "^");
            strInfo.Append("GM补发" + "^");
            strInfo.Append(SystemComm.Utils.MD5(userModel.secretkey + userModel.userName, false) + "^");
            strInfo.Append(gameInfoEntity.gameName);
            // Only a reply of exactly 1 counts as sent.
            if (ClientServer(gameInfoEntity.host, gameInfoEntity.port, strInfo.ToString()))
            {
                Msg("发送成功");
            }
            else
            {
                Msg("发送失败");
            }
            goUrl("sendMoneyPage.aspx");
        }

    }

    /// <summary>
    /// socket数据收发
    /// </summary>
    /// <param name="hostIp"></param>
    /// <param name="port"></param>
    /// <param name="strInfo"></param>
    /// <returns></returns>
    private bool ClientServer(string hostIp, int port, string strInfo)
    {
        // Opens a TCP connection and sends strInfo in the system default encoding. It then makes
        // one read of up to 1024 bytes, waiting at most 15 seconds. The log row is inserted only
        // after a reply has been read. A failed connect, write or read goes to the catch, so no
        // row is written for it.
        bool success = false;
        try
        {
            TcpClient client = new TcpClient();

            client.Connect(hostIp, port);
            NetworkStream stream = client.GetStream();
            // Only reads are bounded. Connect and Write keep their default timeouts.
            stream.ReadTimeout = 15000;
            Byte[] sendData = System.Text.Encoding.Default.GetBytes(strInfo);
            // Preset to 0 so that any reply other than 1 is logged as failed.
            stateEntity.state = 0;

            stream.Write(sendData, 0, sendData.Length);

            Byte[] data = new Byte[1024];
            int bytes = 0;
            // A single Read, so a reply split across packets is judged on its first chunk only.
            bytes = stream.Read(data, 0, data.Length);

            String responseData = System.Text.Encoding.Default.GetString(data, 0, bytes);
            if (responseData == "1")
            {
                success = true;
                stateEntity.state = 1;
            }
            else
            {
                success = false;
                stateEntity.state = 0;
            }

            client.Close();
            stream.Close();

            // An insert failure also lands in the catch and returns false, even after the server
            // answered 1.
            int i = YbStateBLL.InsertData(stateEntity);
        }
        catch
        {
            success = false;
        }
        return success;
    }

    /// <summary>
    /// IP转换
    /// </summary>
    /// <param name="host"></param>
    /// <returns></returns>
    private string IPConversion(string host)
    {
        // Returns the first address the resolver lists for host, so for a name with several
        // addresses the choice follows the resolver's order.
        IPAddress[] addresses = Dns.GetHostAddresses(host);
        return addresses[0].ToString();
    }


}
