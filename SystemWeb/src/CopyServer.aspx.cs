/*
 * Adds a new game partition. The form is pre-filled from an existing partition chosen by id, or
 * left blank for a chosen type when id is 0. The first load fills the form, stores the game type
 * in view state for the submit handler, and lists the user's templates and groups. On submit the
 * form is validated. When the install option is chosen for types 1 and 2, the string built by
 * InstallInfo is sent to the partition host over TCP, and the record is saved only if that host
 * replies "1"; otherwise the record is saved directly.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SystemModel.User;
using SystemBLL.User;

using SystemModel;
using SystemModel.Game;
using SystemModel.Template;
using SystemBLL.Template;
using SystemBLL.Game;
using System.Text;
using System.Net.Sockets;
using SystemComm;

public partial class UserApp_CopyServer : BasePage
{
    int gameID = 0;

    protected void Page_Load(object sender, EventArgs e)
    {
        CheckUser();
        // The Request indexer searches the query string, form, cookies and server variables, so id
        // may come from any of them; a non-numeric id shows an error.
        if (!int.TryParse(Request["id"], out gameID))
        {
            Msg("参数错误"); goBack();
        }
        if (!IsPostBack)
        {
            DataSet ds;
            GameInfoModel gmod = new GameInfoModel();
            gmod.id = gameID;
            gmod.userID = userID;
            ds = GameInfoDLL.GetGames(gmod);
            // Only id 0 may produce a blank form; a nonzero id with no rows falls through to the
            // not-found message below.
            if (ds.Tables["ds"].Rows.Count < 1 && gameID == 0)
            {
                //新分区（ChooseGame.htm）：所选类型的空表单
                DataRow row = ds.Tables["ds"].NewRow();
                // Convert.ToInt32 stores a boxed int, which the (int) unboxing casts below need; a
                // gameType column holding any other type would throw InvalidCastException there.
                row["gameType"] = Convert.ToInt32(Request["type"]);
                row["port"] = 0;
                ds.Tables["ds"].Rows.Add(row);
            }
            if (ds.Tables["ds"].Rows.Count < 1)
            {
                Msg("该分区不存在"); goBack();
            }

            txtHost.Text = ds.Tables["ds"].Rows[0]["host"].ToString();
            txtPort.Text = ds.Tables["ds"].Rows[0]["port"].ToString();
            txtPath.Text = ds.Tables["ds"].Rows[0]["gamePath"].ToString();
            txtGameName.Text = ds.Tables["ds"].Rows[0]["gameName"].ToString();
            ViewState["gameType"] = ds.Tables["ds"].Rows[0]["gameType"];
            liGameType.Text = GameInfoDLL.getGameType((int)ViewState["gameType"]);

            // The template ID is read before ds is replaced by the template query.
            string templetID = ds.Tables["ds"].Rows[0]["TempletID"].ToString();
            ds = new DataSet();

            // Type 3 draws its templates from a different source and hides the path, install and
            // port fields. Type 4 keeps those fields but relabels the path as an INI path and
            // hides the install choice.
            if (Convert.ToString(ViewState["gameType"]) == "3")
            {
                ds = TemplateSQLBLL.GetList("userid=" + userID);
                path.Visible = false;
                pupdate.Visible = false;
                port.Visible = false;
            }
            else
            {
                ds = TemplateBLL.Temp_GetList("gametype=" + ViewState["gameType"] + " and userid=" + userID);
                if (Convert.ToString(ViewState["gameType"]) == "4")
                {
                    lblPath.InnerText = "INI路径：";
                    pupdate.Visible = false;
                }
            }

            if (!(ds.Tables[0].Rows.Count > 0))
            {
                Msg("无对应分区模板"); goUrl("ChooseConfigPage.aspx");
            }
            dpdTemplate.DataSource = ds.Tables[0].DefaultView;
            dpdTemplate.DataTextField = "TemplateName";
            dpdTemplate.DataValueField = "id";
            dpdTemplate.DataBind();
            // Preselects the copied partition's template; the blank new row has no TempletID,
            // which gives an empty string here.
            dpdTemplate.SelectedValue = templetID;


            //分组
            GroupsModel gmodel = new GroupsModel();
            gmodel.userID = userID;
            ds = GroupsBLL.GetList(gmodel);
            repGroup.DataSource = ds;
            repGroup.DataBind();

        }
    }
    protected void lbtnSubmit_Click(object sender, EventArgs e)
    {
        if (txtGameName.Text.Trim() == "")
        {
            Msg("分区名称不能为空"); goBack();
        }

        if (txtHost.Text.Trim() == "")
        {
            Msg("地址不能为空"); goBack();
        }

        // Type 3 hides the path field, so only the other types require it.
        if (!(Convert.ToString(ViewState["gameType"]) == "3"))
        {
            if (txtPath.Text.Trim() == "")
            {
                Msg("安装路径不能为空"); goBack();
            }
        }

        // The name must be unique among this user's partitions of the same type.
        if (GameInfoDLL.Exists(txtGameName.Text.Trim(), (int)ViewState["gameType"], userID))
        {
            Msg("分区名称已存在"); goBack();
        }

        GameInfoModel gmod = new GameInfoModel();
        gmod.gameName = txtGameName.Text.Trim();
        gmod.gameType = (int)ViewState["gameType"];
        // Wraps the posted group ids in commas, e.g. "2,5" becomes ",2,5,", so every id sits
        // between two commas.
        gmod.groupid = "," + Request["servergroups"] + ",";
        gmod.userID = userID;
        gmod.host = txtHost.Text.Trim();
        // int.Parse throws on an empty or non-numeric port.
        gmod.port = int.Parse(txtPort.Text.Trim());
        gmod.TempletID = int.Parse(dpdTemplate.SelectedValue);
        gmod.createDate = System.DateTime.Now;
        gmod.gamePath = txtPath.Text;

        bool isok = true;
        // With install chosen, only types 1 and 2 are handled; any other type falls through
        // without inserting or showing a message.
        if (rbtnUpdate.SelectedValue == "1")
        {
            if (gmod.gameType == 1 || gmod.gameType == 2)
            {
                TemplateModel tempMod = TemplateBLL.Temp_GetModel(gmod.TempletID);
                UserInfoModel uModel = UserInfoBLL.GetModel(userID);
                string installInfo = InstallInfo(uModel, txtPath.Text.Trim(), tempMod, UserNAME);
                TcpClient tcpc = new TcpClient(); //创建客户端
                bool isOk = false;
                try
                {
                    tcpc.Connect(System.Net.IPAddress.Parse(txtHost.Text), int.Parse(txtPort.Text));   //连接服务器的IP
                    NetworkStream ns = tcpc.GetStream();   //获取数据流
                    // The read waits at most 20 seconds. A timeout throws and is caught below,
                    // leaving isOk false.
                    ns.ReadTimeout = 20000;
                    // Encoding.Default is the server's ANSI code page, so the partition host must
                    // decode with the same code page.
                    byte[] sBytes = System.Text.Encoding.Default.GetBytes(installInfo);
                    ns.Write(sBytes, 0, sBytes.Length);    //发送数据

                    byte[] bytes = new byte[1024];
                    // This is a single Read of up to 1024 bytes. It counts as success only when
                    // the bytes received are exactly "1".
                    int i = ns.Read(bytes, 0, bytes.Length);    //接收数据
                    string receiveResult = System.Text.Encoding.Default.GetString(bytes, 0, i);
                    if (receiveResult == "1")
                    {
                        isOk = true;
                    }
                }
                catch
                {

                }
                // Close runs after the catch, so the connection is released whether the exchange
                // worked or failed.
                tcpc.Close();
                if (isOk)
                {
                    GameInfoDLL.InsertData(gmod);
                    Msg("添加分区成功"); goUrl("servers.aspx");
                }
                else
                {
                    Msg("连接客户端失败，无法安装分区"); goBack();
                }
            }
        }
        else
        {
            if (GameInfoDLL.InsertData(gmod) > 0)
            {
                Msg("添加分区成功"); goUrl("servers.aspx");
            }
        }
    }

    /// <summary>
    /// 分区安装信息（添加分区时发送给客户端，GetService.getInstallGameInfo 也用它）
    /// </summary>
    public static string InstallInfo(UserInfoModel uModel, string gamePath, TemplateModel tempMod, string userName)
    {
        // Fields are joined by "^", and each optional section is either a comma-joined sub-list or
        // the literal "null". With all three options off the layout is
        // key^path^currency^npc^x,y^ratio^null^null^null^count^hash, eleven fields.
        StringBuilder sb = new StringBuilder();
        sb.Append(uModel.secretkey);    //通讯密钥
        sb.Append("^" + gamePath);   //游戏登陆器路径
        sb.Append("^" + tempMod.CurrencyName);  //游戏货币名称
        sb.Append("^" + tempMod.NPCName);   //npc名称
        // Colons become commas, e.g. "120:88" becomes "120,88", which keeps the coordinate inside
        // its own caret field.
        sb.Append("^" + tempMod.NPCCoordinate.Replace(":", ","));   //npc坐标
        sb.Append("^" + tempMod.RechargeProportion);    //充值比例
        if (tempMod.IsPresentation == 1)
        {
            sb.Append("^" + new GetGame().getFjName(tempMod.ShowName));
            sb.Append("," + tempMod.ScriptName);
            sb.Append("," + tempMod.ReProportion);
        }
        else
        {
            sb.Append("^null");
        }
        if (tempMod.IsIntegration == 1)
        {
            sb.Append("^" + tempMod.InProportion);
            sb.Append("," + tempMod.name1);
            sb.Append("," + tempMod.address1);
            sb.Append("," + tempMod.name2);
            sb.Append("," + tempMod.address2);
        }
        else
        {
            sb.Append("^null");
        }
        if (tempMod.IsIncentivegift == 1)
        {
            sb.Append("^" + tempMod.Incentivegift);
        }
        else
        {
            sb.Append("^null");
        }
        sb.Append("^" + tempMod.tiqunum); //提取数量
        // The last field is the MD5 of the secret key followed directly by the user name, e.g. key
        // "k" and user "u" hash "ku".
        sb.Append("^" + Utils.MD5(uModel.secretkey + userName, false));
        return sb.ToString();
    }
}
