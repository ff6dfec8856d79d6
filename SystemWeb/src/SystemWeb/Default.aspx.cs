/*
 * Message-board form for one game area. On the first load it decrypts the "sign" request value
 * into an area id and loads that area's name and owner. It stops when the owner has the board
 * switched off, then prefills the date and time pickers. On submit it validates the inputs and
 * derives the area again from "sign". It then stores a new message through MessageboardBLL and
 * answers with an alert that goes back a page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SystemBLL.Game;
using SystemModel.Game;
using SystemBLL.Order;
using SystemComm;
using SystemModel.Messageboard;
using SystemBLL.Messageboard;
using SystemBLL.User;

namespace SystemWeb
{
    public partial class messagebox_Default : BasePage
    {
        /// <summary>
        /// Area name, shown in the disabled text box and copied to HiddenField1. It stays "" when
        /// no game row is found.
        /// </summary>
        protected string gamearea = "";

        /// <summary>
        /// Area id decrypted from "sign". It stays 0 until decoding succeeds.
        /// </summary>
        protected int gid = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DateTime dt = DateTime.Now;
                // Clicking the date box calls the client-side Calendar function with the box's
                // rendered client id.
                tbtime.Attributes.Add("onclick", "return Calendar('" + tbtime.ClientID + "');");
                tbtime.Text = dt.ToString("yyyy-MM-dd");

                ListItem li;

                // Item values are unpadded numbers ("0" to "23", and "0" to "59" below).
                // SelectedValue can therefore take dt.Hour.ToString() directly, for example hour 9
                // matches the item "9".
                for (int i = 0; i < 24; i++)
                {
                    li = new ListItem(i.ToString(), i.ToString());
                    ddlHours.Items.Add(li);
                }


                for (int i = 0; i < 60; i++)
                {
                    li = new ListItem(i.ToString(), i.ToString());
                    ddlMinutes.Items.Add(li);
                }

                ddlHours.SelectedValue = dt.Hour.ToString();
                ddlMinutes.SelectedValue = dt.Minute.ToString();
                string encryptedGid = Request["sign"];


                if (!string.IsNullOrEmpty(encryptedGid))
                {
                    try
                    {
                        // After URL decoding, a '+' in the query value arrives as a space, so
                        // spaces are turned back into '+' before the value is decrypted with the
                        // inherited keycode.
                        string gidText = Encry.Decrypt(encryptedGid.Replace(' ', '+'), keycode);
                        // Text that is not a number, or that is 0, is rejected, and the alert
                        // shows the decrypted text.
                        if (!int.TryParse(gidText, out gid) || gid == 0)
                        {
                            Response.Write("<script>alert('请通过充值所在区域留言！" + gidText + "');history.go(-1);</script>");
                            Response.End();
                        }
                        else
                        {
                            gid = int.Parse(gidText);

                            GameInfoModel gimodel = new GameInfoModel();
                            gimodel.id = gid;
                            DataSet gids = GameInfoDLL.GetGames(gimodel);
                            // The message-board switch is checked only when the area row exists.
                            // With no row the form still renders, with an empty area name.
                            if (gids.Tables[0].Rows.Count > 0)
                            {
                                gamearea = gids.Tables[0].Rows[0]["gameName"].ToString();

                                string userid = gids.Tables[0].Rows[0]["userID"].ToString();
                                HiddenField3.Value = userid;
                                int state = UserInfoBLL.GetSwithMessageBoardState(int.Parse(userid));

                                // A switch state of 0 closes the board for this area's owner.
                                if (state == 0)
                                {
                                    Response.Write("<script>alert('留言功能被关闭');history.go(-1);</script>");
                                    Response.End();
                                }
                            }
                            tbSoftName.Text = gamearea;
                            tbSoftName.Enabled = false;
                            HiddenField1.Value = gamearea;
                            HiddenField2.Value = gid.ToString();
                        }
                    }
                    catch (System.Threading.ThreadAbortException) { throw; }
                    catch (Exception ex)
                    {
                        // Any other failure, such as a decrypt or database error, is rethrown with
                        // the area prompt in front of the original message.
                        throw new Exception("请通过充值所在区域留言:" + ex.Message);
                    }

                }
                else
                {
                    Response.Write("<script>alert('请通过充值所在区域留言！');history.go(-1);</script>");
                    Response.End();
                }


            }

        }

        protected void btnSubmit_Click(object sender, ImageClickEventArgs e)
        {

            string gamepassport = tbName.Text.Trim();
            if (string.IsNullOrEmpty(gamepassport))
            {
                Response.Write("<script>alert('游戏账号必须填写！');history.go(-1);</script>");
                // Response.End here, and after each later check, stops the handler so the message
                // is never saved with that field missing.
                Response.End();
            }

            string qq = tbQQ.Text.Trim();
            // The whole QQ value must be one or more digits. The lazy quantifier still has to
            // reach the end anchor.
            if (string.IsNullOrEmpty(qq) || !System.Text.RegularExpressions.Regex.IsMatch(qq, @"^\d+?$"))
            {
                Response.Write("<script>alert('请正确填写QQ号码！');history.go(-1);</script>");
                Response.End();
            }

            string complaintType = ddlType.SelectedValue;

            string messageTime = tbtime.Text.Trim();

            DateTime dt = DateTime.Now;

            // Accepts year-month-day with a year from 1600 to 9999, an optional leading zero on
            // month and day, and month lengths checked. The 29th of February passes only in leap
            // years, and a century year needs to be divisible by 400. An empty or rejected date
            // falls back to today.
            if (messageTime == "" || !System.Text.RegularExpressions.Regex.IsMatch(messageTime, @"^((((1[6-9]|[2-9]\d)\d{2})-(0?[13578]|1[02])-(0?[1-9]|[12]\d|3[01]))|(((1[6-9]|[2-9]\d)\d{2})-(0?[13456789]|1[012])-(0?[1-9]|[12]\d|30))|(((1[6-9]|[2-9]\d)\d{2})-0?2-(0?[1-9]|1\d|2[0-8]))|(((1[6-9]|[2-9]\d)(0[48]|[2468][048]|[13579][26])|((16|[2468][048]|[3579][26])00))-0?2-29))$"))
            {
                messageTime = dt.ToString("yyyy-MM-dd");
            }


            // Hour and minute come from the dropdowns, and the seconds come from the current time,
            // none of them zero-padded. For example, hour "9", minute "5" and second 7 give "...
            // 9:5:7".
            messageTime = messageTime + " " + ddlHours.SelectedValue + ":" + ddlMinutes.SelectedValue + ":" + dt.Second;

            string description = tbDescription.Text.Trim();

            if (string.IsNullOrEmpty(description))
            {
                Response.Write("<script>alert('详细描述必须填写！');history.go(-1);</script>");
                Response.End();
            }

            // the area, its name and its owner come from the signed area id, not from the posted hidden fields
            gid = int.Parse(Encry.Decrypt(Request["sign"].Replace(' ', '+'), keycode));
            GameInfoModel gimodel = new GameInfoModel();
            gimodel.id = gid;
            // The first game row supplies both the area name and the owning user id stored with
            // the message.
            DataRow game = GameInfoDLL.GetGames(gimodel).Tables[0].Rows[0];

            MessageboardModel mmodel = new MessageboardModel();
            mmodel.gameareaid = gid;
            mmodel.gamename = game["gameName"].ToString();
            mmodel.gamepassport = gamepassport;
            mmodel.QQ = qq;
            mmodel.complaintstype = complaintType;
            mmodel.detaileddescription = description;
            mmodel.messagetime = messageTime;
            mmodel.userip = pub.GetIp();
            // New messages are saved with state 0.
            mmodel.state = 0;
            mmodel.userid = int.Parse(game["userID"].ToString());

            int result = MessageboardBLL.AddMessage(mmodel);

            // AddMessage returning more than 0 counts as saved; any other result shows the failure
            // alert.
            if (result > 0)
            {

                Response.Write("<script>alert('留言提交成功！');history.go(-1);</script>");
                Response.End();
            }
            else
            {
                Response.Write("<script>alert('留言失败！');history.go(-1);</script>");
                Response.End();

            }

        }
    }
}
