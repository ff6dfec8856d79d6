using Xunit;
public class ZzUserwebDebug
{
    [Fact]
    public void Dump()
    {
        Merchant m = Merchant.Create();
        m.AddOrder(1, 100); m.AddOrder(1, 50);
        m.Login();
        foreach (string p in new[] { "channels", "fundsInfo", "welcome", "orders" })
            System.IO.File.WriteAllText("/tmp/userweb/" + p + ".html", m.Site.Get("/UserApp/" + p + ".aspx"));
        m.Site.PostBack("Button2", "status", "88");
        System.IO.File.WriteAllText("/tmp/userweb/export.html", m.Site.Status + " " + m.Site.Url + "\n" + m.Site.Html);
    }
}
