<%@ Page Language="C#" %>
<%
    // 删除充值模板（serverConfigInfoList 的删除链接）：id 为模板号，sql=1 为SQL通用模板；只删当前商户自己的
    int userID, id;
    if (!int.TryParse(Convert.ToString(Session["userID"]), out userID) || userID == 0)
    {
        Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
        Response.End();
    }
    int.TryParse(Request["id"], out id);
    bool ok = false;
    if (Request["sql"] == "1")
    {
        SystemModel.Template.TemplateSQLModel m = SystemBLL.Template.TemplateSQLBLL.GetModel(id);
        ok = m != null && m.UserId == userID && SystemBLL.Template.TemplateSQLBLL.Delete(id);
    }
    else
    {
        SystemModel.Template.TemplateModel m = SystemBLL.Template.TemplateBLL.Temp_GetModel(id);
        ok = m != null && m.UserId == userID && SystemBLL.Template.TemplateBLL.Temp_Delete(id);
    }
    Response.Write("<script>alert('" + (ok ? "模板删除成功！" : "模板删除失败！") + "');location.href='serverConfigInfoList.aspx';</script>");
%>
