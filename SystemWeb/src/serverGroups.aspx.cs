using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;

using SystemBLL.Game;
using SystemModel.Game;
using SystemComm;

public partial class UserApp_serverGroups : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The encoding is set to UTF-8 before anything is written, so the Chinese notice and link
        // labels reach the browser as sent.
        Response.ContentEncoding = Encoding.GetEncoding("utf-8");
        Response.Charset = "utf-8";
        this.CheckUser();
        if (!IsPostBack)
        {
            form1.Target = "_blank";
            InitData();
        }
    }
    private void InitData()
    {
        GroupsModel model = new GroupsModel();
        model.userID = userID;
        DataSet ds = SystemBLL.Game.GroupsBLL.GetList(model);
        if (ds.Tables["ds"].Rows.Count == 0)
        {
            // A table with the same three columns and one blank row lets the grid render one row,
            // whose cells are then replaced by a single spanning notice cell.
            DataTable mytable = new DataTable();
            mytable.Columns.Add("id");
            mytable.Columns.Add("groupName");
            mytable.Columns.Add("payUrls");

            DataRow dr = mytable.NewRow();
            dr["id"] = "";
            dr["groupName"] = "";
            dr["payUrls"] = "";

            mytable.Rows.Add(dr);

            MGrid.DataSource = mytable;
            MGrid.DataBind();
            int colNum = MGrid.Rows[0].Cells.Count;
            MGrid.Rows[0].Cells.Clear();
            MGrid.Rows[0].Cells.Add(new TableCell());
            MGrid.Rows[0].Cells[0].ColumnSpan = colNum;
            MGrid.Rows[0].Cells[0].Text = "当前没有符合条件的数据！";
            MGrid.RowStyle.HorizontalAlign = HorizontalAlign.Center;
        }
        else
        {
            DataTable mytable = new DataTable();
            mytable.Columns.Add("id");
            mytable.Columns.Add("groupName");
            mytable.Columns.Add("payUrls");

            //获取分流地址
            string fenliuUrls = SystemBLL.Sys.SysBLL.getSiteFenliuUrllist(11);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr=mytable.NewRow();
                dr["id"] = ds.Tables[0].Rows[i]["id"].ToString();
                dr["groupName"] = ds.Tables[0].Rows[i]["groupName"].ToString();



                // Starts with a line break, so a group shows only that break when no hosts are
                // configured.
                string payUrls="<br />";
                if (!string.IsNullOrEmpty(fenliuUrls))
                {
                    // 有 | 分隔符
                    if (fenliuUrls.IndexOf('|') > 0)
                    {
                        // IndexOf > 0 means a '|' after the first character; for example,
                        // "hostA|hostB" splits into two entries labelled 1 and 2.
                        string[] urlList = fenliuUrls.Split('|');
                        for (int j = 0; j < urlList.Length; j++)
                        {
                            int k=j+1;
                            // Empty entries are skipped but still use up a number, so
                            // "hostA||hostB" gives labels 1 and 3.
                            if (!string.IsNullOrEmpty(urlList[j]))
                            {
                            // Each anchor's id joins the host index j and the row index i, so host
                            // 1 of row 2 gets fl12; the link to copy is stored in the title
                            // attribute.
                            payUrls += "分流地址" + k + ":【<a href=\"#\" id=\"fl" + j + ""+i+"" + "\" title=\"http://" + urlList[j] + "/payment/template_4/group.aspx?gid=" + SystemComm.Encry.Encrypt(ds.Tables[0].Rows[i]["id"].ToString(), "YOUR_KEY") + "\" class=\"djfz\">点击复制</a>】<br />";
                            }
                        }
                    }
                    else
                    {
                        payUrls += "分流地址:【<a href=\"#\" id=\"fls" + i + "" + "\" title=\"http://" + fenliuUrls + "/payment/template_4/group.aspx?gid=" + SystemComm.Encry.Encrypt(ds.Tables[0].Rows[i]["id"].ToString(), "YOUR_KEY") + "\" class=\"djfz\" >点击复制</a>】<br />";
                    }
                
                }
                dr["payUrls"] = payUrls;
                mytable.Rows.Add(dr);
            }
            MGrid.DataSource = mytable;
            MGrid.DataBind();
        }
    }
   
}
