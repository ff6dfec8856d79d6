using System.Data;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace GamePay.siteServices
{
    /// <summary>
    /// 网站 GetService.asmx 的 Web 服务代理
    /// </summary>
    [DebuggerStepThrough]
    [WebServiceBinding(Name = "GetServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class GetService : SoapHttpClientProtocol
    {
        public GetService()
        {
            this.Url = "http://localhost/GetService.asmx";
        }

        [SoapDocumentMethod("http://tempuri.org/getGameList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataSet getGameList(string userid, string key, string ipaddress, ref string msg)
        {
            object[] results = this.Invoke("getGameList", new object[] { userid, key, ipaddress, msg });
            msg = (string)results[1];
            return (DataSet)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/getInstallGameInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string getInstallGameInfo(string userid, string key, int gameId, ref string msg)
        {
            object[] results = this.Invoke("getInstallGameInfo", new object[] { userid, key, gameId, msg });
            msg = (string)results[1];
            return (string)results[0];
        }
    }
}
