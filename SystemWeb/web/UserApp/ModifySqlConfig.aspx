<%@ Page Language="C#" Inherits="UserApp_ModifySqlConfig" %>
