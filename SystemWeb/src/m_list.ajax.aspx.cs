/*
 * Returns HTML option elements listing the payment amounts for the pay list whose id comes in the
 * "val" request value, for an AJAX caller. It fetches the record through the business layer and
 * splits its moneylist field on '|'. A missing, non-numeric or zero id, or no matching row, gives
 * an empty response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Web.Services;
using SystemModel;
using SystemBLL;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;

/// <summary>
/// 游戏充值
/// </summary>
public class payment_template_4_m_list_ajax : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Disables caching so repeated requests fetch current amounts.
        Response.CacheControl = "no-cache";
        Response.Expires = -1;
        int payListId = 0;

        if (!int.TryParse(Request["val"], out payListId) || payListId == 0)
        {
            Response.Write("");
            Response.End();
        }
        else
        {
            SystemModel.Game.PayListModel model = new SystemModel.Game.PayListModel();
            model.id = payListId;
            DataSet list = SystemBLL.Game.PayListDLL.GetPayMoneyList(model);
            string optionsHtml = "";

            if (list.Tables[0].Rows.Count > 0)
            {
                // Only the first returned row is read.
                string moneylist = list.Tables[0].Rows[0]["moneylist"].ToString();
                // The check is greater than zero, so a leading '|', as in "|10", yields one option
                // "|10".
                if (moneylist.IndexOf('|') > 0)
                {
                    string[] amounts = moneylist.Split('|');
                    for (int i = 0; i < amounts.Length; i++)
                    {
                        // "10|50|" splits into "10", "50" and "", and the empty piece is skipped,
                        // giving two options.
                        if (!string.IsNullOrEmpty(amounts[i]))
                            optionsHtml += "<option value=\"" + amounts[i] + "\">" + amounts[i] + "</option>";

                    }
                }
                else
                    optionsHtml += "<option value=\"" + moneylist + "\">" + moneylist + "</option>";


                Response.Write(optionsHtml);
                Response.End();
            }
            else
            {
                Response.Write("");
                Response.End();
            }
        }

    }

}
