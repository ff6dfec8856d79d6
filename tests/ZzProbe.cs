using Xunit;
using Xunit.Abstractions;
public class ZzProbe {
  readonly ITestOutputHelper o; public ZzProbe(ITestOutputHelper o){this.o=o;}
  [Fact] public void P() {
    var s = new Tests.Support.SiteClient(); s.LoginAdmin();
    foreach (var p in System.IO.File.ReadAllLines("/tmp/adminweb/urls.txt")) {
      string h = s.Get("/admin/" + p);
      var m = System.Text.RegularExpressions.Regex.Match(h, "<title>(.*?)</title>|alert\\('[^']*'\\)");
      string err = h.Contains("Exception") || h.Contains("Error") ? System.Text.RegularExpressions.Regex.Match(h, "(Description|Exception)[^<]{0,300}").Value : "";
      System.IO.File.AppendAllText("/tmp/adminweb/probe.txt", s.Status + " " + p + " -> " + m.Value + " " + (h.Contains("<table") ? "TABLE" : "") + " " + err.Replace("\n"," ") + "\n");
    }
  }
}
