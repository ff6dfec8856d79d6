/*
 * Lets an administrator re-credit game currency to one player in a chosen game partition.
 * btn_Submit_Click checks the form, loads the partition row by ID, copies its columns into page
 * fields, and then picks a route. Game types below 3 go through the socket message built in
 * ClientServer. Other types run a SQL Server or MySQL statement directly when the send type is 0,
 * or otherwise pass a pipe-separated request to SQLClientServer over TCP. Each route records its
 * outcome through InsertFillOrder and shows a message. MsSql and MySqls run one statement against
 * a database given by host, credentials and name.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using SystemModel.User;
using SystemModel.Game;
using SystemBLL.User;
using SystemComm;
using SystemBLL.Game;
using SystemBLL.Order;
using SystemModel.Order;
using Aspose.Cells;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Security.Cryptography;
using SystemBLL.Sys;

public partial class admin_admin_bfyb : BasePage
{
    /// <summary>
    /// These are overwritten from the partition row before either socket method connects.
    /// ClientServer and SQLClientServer use them to open their TcpClient.
    /// </summary>
    string hostIp = "";
    int port = 8889;
    /// <summary>
    /// Copied from the partition row, but ClientServer replaces it with the owning user's secretkey
    /// before it builds its message.
    /// </summary>
    string gameKEY = "";
    int gameID = 0;
    string gamePath = "";
    string gameType = "0";
    int yuanbao = 0;
    string gameUser = "";
    /// <summary>
    /// Holds a flag and a SQL template separated by '|'. Flag "1" selects SQL Server and anything
    /// else selects MySQL. The {$point} and {$username} markers in the template are replaced before
    /// the statement runs.
    /// </summary>
    string npcName = "0|0";
    string type = "";
    float price = 0;
    float jiangli = 0;

    string orderNo = "";
    DateTime orderDate = DateTime.Now;
    /// <summary>
    /// Nothing here assigns this after its declaration, so SQLClientServer messages always carry
    /// False in this field.
    /// </summary>
    bool isDeduction = false;
    int payId = 0;
    int userID = 0;
    string sendCode = "";
    string version = "1";

    /// <summary>
    /// Outcome flag shared by the delivery methods: 1 means success and 0 means failure. It is
    /// passed to InsertFillOrder and chooses which message is shown.
    /// </summary>
    int state = 0;

    int adminID = 0;
    string gameName = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        CheckAdmin();
    }

    /// <summary>
    /// Re-credits currency to one player, either over a socket (gameType below 3) or by running an
    /// update on the game database.
    /// </summary>
    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        int id = 0;

        //判断游戏分区ID
        if (!int.TryParse(txtID.Text.Trim(), out id))
        {
            // The partition ID and amount are checked here and then parsed again from the text
            // boxes inside the try below.
            ShowMessage("goback", "游戏分区ID不不正确，请输入5位游戏ID", 2500);
        }

        if (string.IsNullOrEmpty(txtGameUser.Text))
        {
            ShowMessage("goback", "请输玩家账号", 2500);
        }
        float money = 0;
        if (!float.TryParse(txtMoney.Text, out money))
        {
            ShowMessage("goback", "金额格式错误", 2500);
        }
        try
        {
            GameInfoModel gmodel = new GameInfoModel();
            gmodel.id = Int32.Parse(txtID.Text.Trim());
            DataSet gds = GameInfoDLL.GetGames(gmodel);
            if (gds.Tables[0].Rows.Count > 0)
            {
                hostIp = gds.Tables["ds"].Rows[0]["host"].ToString();
                port = Int32.Parse(gds.Tables["ds"].Rows[0]["port"].ToString());
                gameKEY = gds.Tables["ds"].Rows[0]["gameKEY"].ToString();
                gameID = int.Parse(txtID.Text.Trim());

                gamePath = gds.Tables["ds"].Rows[0]["gamePath"].ToString();
                gameName = gds.Tables["ds"].Rows[0]["gameName"].ToString();
                npcName = gds.Tables["ds"].Rows[0]["npcName"].ToString();

                gameType = gds.Tables["ds"].Rows[0]["gameType"].ToString();
                yuanbao = int.Parse(gds.Tables["ds"].Rows[0]["yuanbao"].ToString());
                gameUser = txtGameUser.Text.Trim();
                price = float.Parse(txtMoney.Text.Trim());
                userID = int.Parse(gds.Tables["ds"].Rows[0]["userID"].ToString());
                version = gds.Tables["ds"].Rows[0]["version"].ToString();

                // Currency names the unit that appears in the log and notice texts of the gameType
                // 28 path.
                string currency = gds.Tables["ds"].Rows[0]["Currency"].ToString();
                // Worked example: a typed amount of 10 with yuanbao 100 gives 1000, and amountText
                // ("1000") replaces {$point} in the SQL templates.
                float amount = price * yuanbao;
                string amountText = amount.ToString();
                // gameType 0 to 2 (GamePay partitions are 1 and 2) uses the socket protocol in
                // ClientServer; every other type writes to the game database.
                if (int.Parse(gameType) < 3)
                {
                    ClientServer();
                }
                else
                {
                    try
                    {
                        // gamePath packs connection data joined by '+'. Fields 0 to 3 are passed
                        // as host, user, password and database name, but field 0 goes into the
                        // port argument of ExeSql while hostIp is the server. gameType 28 also
                        // reads fields 5 to 7 as its database, table and point column.
                        string[] pathFields = gamePath.Split('+');
                        string host = pathFields[0];
                        string user = pathFields[1];
                        string pass = pathFields[2];
                        string dbname = pathFields[3];
                        string[] npcFields = npcName.Split('|');
                        if (npcFields[0] == "1")
                        {
                            // Single quotes are doubled because the player name is spliced into
                            // the SQL Server statement text.
                            string safeUser = gameUser.Replace("'", "''");
                            // Send type 0 runs the statement from this web server. Any other value
                            // sends the same statement over TCP through SQLClientServer.
                            if (SysBLL.getSendType() == 0)
                            {
                                MsSql msSql = new MsSql();

                                string msg = msSql.ExeSql(hostIp, host, user, pass, dbname, npcFields[1].Replace("{$point}", amountText).Replace("{$username}", safeUser));
                                // MsSql.ExeSql returns "OK" only when at least one row changed, so
                                // ToLower makes the test ignore case. Its other texts are shown to
                                // the admin as the failure message.
                                if (msg.ToLower() == "ok")
                                {
                                    state = 1;
                                }
                                else
                                {
                                    state = 0;
                                }


                                InsertFillOrder(state);
                                ShowMessage("admin_bfyb.aspx", state == 1 ? "补发成功" : msg, 2500);
                            }
                            else
                            {

                                // The message is joined by '|' in this order: key, server IP, path
                                // field 0, user, password, database, 1 for SQL Server, the filled
                                // statement, the deduction flag and a fixed trailing marker.
                                SQLClientServer(gameKEY + "|" + hostIp + "|" + host + "|" + user + "|" + pass + "|" + dbname + "|1|" + npcFields[1].Replace("{$point}", amountText).Replace("{$username}", safeUser) + "|" + isDeduction + "|test");
                            }
                        }
                        else
                        {
                            // EscapeString prepares the name for the MySQL template. The gameType
                            // 28 path does not use it and binds the raw trimmed text as a
                            // parameter instead.
                            string safeUser = MySqlHelper.EscapeString(gameUser);
                            if (SysBLL.getSendType() == 0)
                            {
                                // msg starts as the game type text. If the gameType 28 path finds
                                // no member or updates no row, for example, the admin sees "28" as
                                // the failure message.
                                string msg = gameType;
                                if (gameType == "28")
                                {
                                    dbname = pathFields[5];
                                    string tableName = pathFields[6];
                                    string pointColumn = pathFields[7];

                                    // gameType 28 first looks up the member's Id9you and nickname
                                    // by userid in auditionlogin. It then adds the points by
                                    // UserSN in the configured table, and finally writes a log row
                                    // and a notice in gonggao.
                                    string connStr = "server=" + hostIp + ";password=" + pass + ";User Id=" + user + ";Persist Security Info=True;database=auditionlogin";
                                    string sql = "select Id9you ,usernick from member where userid=@userid";

                                    DataRow memberRow = MySqlHelper.ExecuteDataRow(connStr, sql, new MySqlParameter("@userid", txtGameUser.Text.Trim()));
                                    if (memberRow != null)
                                    {
                                        connStr = "server=" + hostIp + ";password=" + pass + ";User Id=" + user + ";Persist Security Info=True;database=" + dbname + "";
                                        sql = "update " + tableName + " set " + pointColumn + "=" + pointColumn + "+@point where UserSN=@usersn";
                                        // The table and column names come from gamePath and are
                                        // concatenated, while the amount and UserSN are bound.
                                        // With amount 1000, the point column of the matching
                                        // UserSN rises by 1000.
                                        int rows = MySqlHelper.ExecuteNonQuery(connStr, sql, new MySqlParameter("@point", amount), new MySqlParameter("@usersn", memberRow[0]));
                                        if (rows > 0)
                                        {
                                            msg = "ok";
                                            // msg is already ok at this point, and the log and
                                            // notice inserts only set it to ok again. Their row
                                            // counts do not change the outcome once the points
                                            // update succeeded.
                                            sql = "insert into rudolf_mark_log ( `ID`, `UserSN`, `consumer`, `RMPoint`, `Event`, `LastUpdate`, `IP` ) values (  '',  @usersn,  @consumer,  @point,  @event, now(),  '127.0.0.1' )";
                                            rows = MySqlHelper.ExecuteNonQuery(connStr, sql, new MySqlParameter("@usersn", memberRow[0]), new MySqlParameter("@consumer", "充值" + currency), new MySqlParameter("@point", amount.ToString()), new MySqlParameter("@event", "你通过充值平台充值" + amount + "个" + currency));
                                            if (rows > 0)
                                            {
                                                msg = "ok";

                                                connStr = "server=" + hostIp + ";password=" + pass + ";User Id=" + user + ";Persist Security Info=True;database=gonggao"; ;
                                                sql = "insert into notice ( `id`, `usernick`, `content`, `density`, `color`, `date`, `Level` ) values (  '',  '充值公告',  @content,  '876',  '123456',  now(),  '0' )";
                                                rows = MySqlHelper.ExecuteNonQuery(connStr, sql, new MySqlParameter("@content", "玩家【" + memberRow[1] + "】于【" + System.DateTime.Now + "】通过充值平台充值" + amount + "个" + currency));
                                                if (rows > 0)
                                                {
                                                    msg = "ok";
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Other MySQL game types run the npcName template through
                                    // MySqls.ExeSql, again with path field 0 as the port argument.
                                    MySqls mySqls = new MySqls();
                                    msg = mySqls.ExeSql(hostIp, host, user, pass, dbname, npcFields[1].Replace("{$point}", amountText).Replace("{$username}", safeUser));


                                }
                                if (msg.ToLower() == "ok")
                                {
                                    state = 1;
                                }
                                else
                                {
                                    state = 0;
                                }
                                InsertFillOrder(state);
                                ShowMessage("admin_bfyb.aspx", state == 1 ? "补发成功" : msg, 2500);
                            }
                            else
                            {
                                // Same message layout as the SQL Server branch, with 2 marking
                                // MySQL.
                                SQLClientServer(gameKEY + "|" + hostIp + "|" + host + "|" + user + "|" + pass + "|" + dbname + "|2|" + npcFields[1].Replace("{$point}", amountText).Replace("{$username}", safeUser) + "|" + isDeduction + "|test");
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                    }
                    catch
                    {
                        // Any other error lands here, such as gamePath or npcName having too few
                        // fields, and it records state 0. A thread abort, as raised by
                        // Response.End, is caught just above and ignored, so it does not reach
                        // this handler.
                        InsertFillOrder(0);
                        ShowMessage("admin_bfyb.aspx", "补发失败", 2500);
                    }
                }
            }
            else
            {
                // For an unknown partition ID, only an alert is shown and no order is recorded.
                Response.Write("<script>alert('游戏分区ID不存在,请输入5位游戏ID');location = 'admin_bfyb.aspx';</script>");
            }
        }
        catch
        {

        }
    }
    /// <summary>
    /// Sends a request string over TCP and counts it as success when the first byte read back
    /// equals the first byte sent. Encoding.Default makes the bytes, so both ends must use the same
    /// code page. On a connection error it records 0 and shows the partition-not-found alert.
    /// </summary>
    private void SQLClientServer(string strInfo)
    {
        string text = "";
        try
        {
            NetworkStream stream;
            TcpClient client = new TcpClient();
            client.Connect(hostIp, port);
            stream = client.GetStream();
            // The 15-second timeout limits the wait for the one-byte reply. A timeout throws into
            // the inner catch, and a closed stream returns -1; both leave err true and therefore
            // state 0.
            stream.ReadTimeout = 15000;
            byte[] byteInfo = Encoding.Default.GetBytes(strInfo);
            bool err = true;

            stream.Write(byteInfo, 0, byteInfo.Length);

            try
            {
                if (byteInfo[0] == stream.ReadByte())
                {
                    err = false;
                    state = 1;
                }
            }
            catch
            {
                state = 0;
            }

            // err alone decides the final state, overriding whatever the inner block set.
            if (err)
            {
                state = 0;
            }
            else
            {
                state = 1;
            }
            client.Close();
            InsertFillOrder(state);
            ShowMessage("admin_bfyb.aspx", state == 1 ? "补发成功" : "补发失败", 2500);
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch
        {
            InsertFillOrder(0);
            Response.Write("<script>alert('游戏分区ID不存在,请输入5位游戏ID');location = 'admin_bfyb.aspx';</script>");
        }
    }

    /// <summary>
    /// Builds a '^'-separated credit message for game types below 3 and reads a text reply. Only
    /// the exact reply "1" counts as success.
    /// </summary>
    private void ClientServer()
    {
        // The partition owner's secretkey replaces the key from the partition row. It also signs
        // the message as the MD5 of the key plus the owner's user name.
        UserInfoModel uModel = UserInfoBLL.GetModel(userID);
        gameKEY = uModel.secretkey;
        string strInfo = "";


        try
        {
            // The field order is key, game path, player, the typed price four times, 0, a fixed GM
            // reissue label, the signature and the game name. The price is sent as typed, not
            // multiplied by yuanbao.
            strInfo = gameKEY + "^" + gamePath + "^" + gameUser + "^" + price.ToString() + "^" + price.ToString() + "^" + price.ToString() + "^" + price.ToString() + "^0^GM补发^" + Utils.MD5(gameKEY + uModel.userName, false) + "^" + gameName;
            bool err = true;

            // \w also matches Unicode letters. For example, a 19-character name passes, but a
            // 20-character name or one containing '-' does not.
            string pattern = @"^\w+$";
            Regex regex = new Regex(pattern);

            string tips = "补发失败";
            // Only names under 20 word characters are sent. Otherwise no socket is opened, state
            // keeps its prior value and the failure is shown.
            if (gameUser.Length < 20 && regex.IsMatch(gameUser))
            {
                NetworkStream stream;
                TcpClient client = new TcpClient();
                client.Connect(hostIp, port);
                stream = client.GetStream();
                stream.ReadTimeout = 15000;
                byte[] byteInfo = Encoding.Default.GetBytes(strInfo);

                stream.Write(byteInfo, 0, byteInfo.Length);

                byte[] buffer = new byte[1024];
                // One Read of up to 1024 bytes is taken as the whole reply. If the reply arrives
                // in pieces, only the first piece is compared.
                int bytesRead = stream.Read(buffer, 0, buffer.Length);
                string reply = Encoding.Default.GetString(buffer, 0, bytesRead);

                if (reply == "1")
                {
                    err = true;
                    state = 1;
                    tips = "补发成功";
                }
                else
                {
                    err = false;
                    state = 0;
                    tips = "补发失败";
                }
                client.Close();
            }

            InsertFillOrder(state);
            ShowMessage("admin_bfyb.aspx", tips, 2500);
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch
        {
            InsertFillOrder(0);
            ShowMessage("admin_bfyb.aspx", "补发失败", 2500);
        }
    }

    /// <summary>
    /// Writes one reissue record through YbStateBLL with the partition owner, partition ID, player
    /// name, typed price and outcome. orderNo and sendCode are empty, and orderDate is the time the
    /// page object was created. Any insert error is ignored.
    /// </summary>
    private void InsertFillOrder(int state)
    {
        try
        {

            YbStateModel ybmodel = new YbStateModel();
            ybmodel.userID = userID;
            ybmodel.gameID = gameID;
            ybmodel.gameUser = txtGameUser.Text.Trim();
            ybmodel.orderNo = "";
            ybmodel.orderDate = orderDate;
            ybmodel.type = "管理员补发";
            ybmodel.sendCode = "";
            ybmodel.price = price;
            ybmodel.state = state;
            ybmodel.createDate = DateTime.Now;

            int count = YbStateBLL.InsertData(ybmodel);

        }
        catch
        { }
    }
}
/// <summary>
/// Runs one statement against a SQL Server given in pieces. Each method opens its own connection
/// and closes it in finally.
/// </summary>
public class MsSql
{
    public MsSql()
    {
    }

    /// <summary>
    /// The port argument is not used here. The method returns a fixed connection-ok text or a
    /// connection-failed text.
    /// </summary>
    public string TestSqlClient(string host, string port, string sqlUser, string sqlPass, string databaseName)
    {
        string tips = "连接正常";
        string connectionString = "server=" + host + ";user id=" + sqlUser + ";pwd=" + sqlPass + ";database=" + databaseName;
        SqlConnection conn = new SqlConnection(connectionString);

        if (conn.State == ConnectionState.Closed)
        {
            try
            {
                conn.Open();
                tips = "连接正常";
            }
            catch (Exception ex)
            {
                tips = "连接失败,请检查连接配置";

            }
            finally
            {
                conn.Close();
            }
        }
        return tips;
    }

    public string ExeSql(string host, string port, string sqlUser, string sqlPass, string databaseName, string strSQL)
    {
        string tips = "OK";
        // The port follows the host after a comma, as SQL Server expects; host H with port 1433
        // gives server=H,1433.
        string connectionString = "server=" + host + "," + port + ";user id=" + sqlUser + ";pwd=" + sqlPass + ";database=" + databaseName;
        SqlConnection conn = new SqlConnection(connectionString);
        try
        {


            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            SqlCommand cmd = new SqlCommand(strSQL, conn);

            // Zero affected rows is reported as user-not-found, so a statement that matches no row
            // returns that text instead of OK.
            int rows = cmd.ExecuteNonQuery();
            if (rows > 0)
            {
                tips = "OK";
            }
            else
            {
                tips = "用户不存在!";
            }
            conn.Close();
        }
        catch (Exception ex)
        {
            // Any open or execute error becomes one configuration-failure text, and the exception
            // detail is dropped.
            tips = "连接数据库失败,请检查配置信息!";
        }
        finally
        {
            conn.Close();
        }
        return tips;
    }
}
/// <summary>
/// The MySQL counterpart of MsSql, with the same return texts, built on MySqlConnection.
/// </summary>
public class MySqls
{
    public MySqls()
    {
    }
    public string TestSqlClient(string host, string port, string sqlUser, string sqlPass, string databaseName)
    {
        string tips = "连接正常";
        //服务器IP地址, 用户名, 密码, 数据库名称
        string connectionString = "server=" + host + ";user id=" + sqlUser + ";pwd=" + sqlPass + ";database=" + databaseName;
        MySqlConnection conn = new MySqlConnection(connectionString);

        if (conn.State == ConnectionState.Closed)
        {
            try
            {
                conn.Open();
                tips = "连接正常";
            }
            catch (Exception ex)
            {
                tips = "连接失败,请检查连接配置";

            }
            finally
            {
                conn.Close();
            }
        }
        return tips;
    }

    public string ExeSql(string host, string port, string sqlUser, string sqlPass, string databaseName, string strSQL)
    {
        string tips = "OK";
        // Here the port gets its own Port= key, and Allow Zero Datetime lets zero date values be
        // read without conversion errors.
        string connectionString = "server=" + host + ";user id=" + sqlUser + "; Port=" + port + ";password=" + sqlPass + "; database=" + databaseName + "; Allow Zero Datetime=true";
        MySqlConnection conn = new MySqlConnection(connectionString);
      
        try
        {


            if (conn.State == ConnectionState.Closed)
            {
                conn.Open();
            }
            MySqlCommand cmd = new MySqlCommand(strSQL, conn);

            int rows = cmd.ExecuteNonQuery();
            if (rows > 0)
            {
                tips = "OK";
            }
            else
            {
                // The not-found text names the database login user, not the player.
                tips = "用户：" + sqlUser + "不存在!";
            }
            conn.Close();
        }
        catch
        {
            tips = "连接数据库失败,请检查配置信息!";
        }
        finally
        {
            conn.Close();
        }
        return tips;
    }
}
