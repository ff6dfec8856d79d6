<%@ Page Language="C#" %>
<html>
<head><title>网银充值</title></head>
<body>
<p>网银充值请到充值中心办理。</p>
<p><a href="javascript:history.go(-1)">返回</a></p>
</body>
</html>
