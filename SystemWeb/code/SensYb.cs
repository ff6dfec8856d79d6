/*
 * Delivers a paid order to the game server that hosts it. The order, its game, the game's owner
 * and template are loaded, a caret-separated message is built and sent over TCP, and a reply of
 * exactly "1" counts as delivered. Every call that finds both order and game inserts a
 * YbStateModel log row with state 0 or 1. Only a delivered order also updates that log state and
 * sets the order's client state to 1. Type 3 games and games without an owner are logged without
 * being contacted.
 */
using System;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using SystemBLL.Game;
using SystemBLL.Order;
using SystemBLL.Template;
using SystemBLL.User;
using SystemModel.Game;
using SystemModel.Order;
using SystemModel.Template;
using SystemModel.User;

/// <summary>
/// 发送元宝的来源
/// </summary>
public enum CBType
{
    /// <summary>
    /// 平台支付回调、商户补发
    /// </summary>
    Pt = 0,
    /// <summary>
    /// 网关回调
    /// </summary>
    Gw = 1
}

/// <summary>
/// 已支付订单发送元宝到游戏服务端（GamePay）
/// </summary>
public class SensYb
{
    public SensYb()
    {
    }

    /// <summary>
    /// 发送订单的元宝，GamePay 返回 "1" 时为成功
    /// </summary>
    /// <param name="orderNo">订单号</param>
    /// <param name="cbType">来源</param>
    public bool SendYb(string orderNo, CBType cbType)
    {
        OrderModel order = OrderBLL.GetModel(orderNo);
        // A missing order or game returns false before any log row is written.
        if (order == null)
        {
            return false;
        }
        GameInfoModel game = GameInfoDLL.GetModel(order.gameID);
        if (game == null)
        {
            return false;
        }
        UserInfoModel owner = UserInfoBLL.GetModel(game.userID);
        TemplateModel temp = TemplateBLL.Temp_GetModel(game.TempletID);

        //发送日志
        YbStateModel stateEntity = new YbStateModel();
        stateEntity.userID = order.userID;
        stateEntity.gameID = order.gameID;
        stateEntity.gameUser = order.gameUser ?? "";
        stateEntity.orderNo = orderNo;
        stateEntity.orderDate = order.createDate;
        stateEntity.type = order.type ?? "";
        stateEntity.sendCode = order.sendCode ?? "";
        stateEntity.price = (float)order.price;
        stateEntity.createDate = DateTime.Now;
        // Provisional value: it is overwritten with the send result before the row is inserted.
        stateEntity.state = 0;

        bool sent = false;
        if (game.gameType != 3 && owner != null)
        {
            //充值金额（整数）
            int money = (int)order.price;
            //到账金额（含赠送），没有时为充值金额
            decimal total = order.totoalprice;
            // A zero or negative total falls back to price. For example, price 50.8 with
            // totoalprice 0 sends money 50 (truncated by the int cast) and total "50.8".
            if (total <= 0)
            {
                total = order.price;
            }

            // Fields are joined by '^' with no escaping, so a value containing '^' shifts every
            // later field. Position matters: secret key, game path, game user, money, total,
            // bonus, points, gift flag, order type, signature, game name.
            StringBuilder strInfo = new StringBuilder();
            strInfo.Append(owner.secretkey + "^");
            strInfo.Append(game.gamePath + "^");
            strInfo.Append(order.gameUser + "^");
            strInfo.Append(money + "^");
            // Rounding is to one decimal with banker's rounding, and the invariant culture fixes
            // the dot. For example, 12.25 becomes "12.2" and 20.0 becomes "20".
            strInfo.Append(decimal.Round(total, 1).ToString("0.#", CultureInfo.InvariantCulture) + "^");
            if (temp != null && temp.IsPresentation == 1) //开启附加
            {
                strInfo.Append(money + "^");
            }
            else
            {
                strInfo.Append("0" + "^");
            }
            if (temp != null && temp.IsIntegration == 1) //开启积分
            {
                strInfo.Append(money + "^");
            }
            else
            {
                strInfo.Append("0" + "^");
            }
            // Without a template, the bonus, points and gift fields are all sent as 0.
            strInfo.Append((temp != null ? temp.IsIncentivegift : 0) + "^");
            strInfo.Append(order.type + "^");
            // With half false, this is the 32-character lowercase MD5 of the secret key followed
            // by the user name.
            strInfo.Append(SystemComm.Utils.MD5(owner.secretkey + owner.userName, false) + "^");
            strInfo.Append(game.gameName);
            sent = ClientServer(game.host, game.port, strInfo.ToString());
        }

        // The outcome is written into the entity before the insert, so the new log row already
        // carries it.
        stateEntity.state = sent ? 1 : 0;
        YbStateBLL.InsertData(stateEntity);
        if (sent)
        {
            YbStateBLL.UpdateState(stateEntity);
            OrderBLL.updateOrderClientState(orderNo, 1);
        }
        return sent;
    }

    /// <summary>
    /// socket数据收发
    /// </summary>
    private bool ClientServer(string hostIp, int port, string strInfo)
    {
        bool success = false;
        TcpClient client = new TcpClient();
        try
        {
            // The connection wait is capped at 15 seconds. A timeout leaves success false without
            // sending, and a failed connect surfaces from Wait as an exception caught below.
            if (client.ConnectAsync(hostIp, port).Wait(15000))
            {
                NetworkStream stream = client.GetStream();
                stream.ReadTimeout = 15000;
                // Encoding.Default is used both to encode the request and to decode the reply.
                byte[] sendData = Encoding.Default.GetBytes(strInfo);
                stream.Write(sendData, 0, sendData.Length);

                byte[] data = new byte[1024];
                // A single Read of up to 1024 bytes is taken as the whole reply. Anything except
                // exactly "1", such as "1\r\n" or zero bytes from a closed peer, counts as
                // failure.
                int bytes = stream.Read(data, 0, data.Length);
                success = Encoding.Default.GetString(data, 0, bytes) == "1";
                stream.Close();
            }
        }
        catch
        {
            success = false;
        }
        // Reached on every path because exceptions are caught above, so the socket is always
        // closed.
        client.Close();
        return success;
    }
}
