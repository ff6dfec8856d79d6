/*
 * Serves HTML fragments of rate-entry forms for a signed-in user. Depending on gifttype, the
 * fragment is either one percentage input per payment channel, or a grid of seven amount tiers by
 * 22 channels when gifttype is 0. Page_Load first resolves the session user through CheckUser.
 * When a positive numeric id is given, it loads that template record, stops if the record belongs
 * to another user, and pre-fills the form from the record's per-channel strings; without an id it
 * writes blank forms. In the tiered grid, SetChannel writes each channel's label and input name
 * into shared fields that the loop reads right after, and tier amounts from all channels collect
 * into one array that builds a single header row. Each branch that builds markup writes it with
 * Response.Write and then ends the response.
 */
using SystemBLL;
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using SystemModel;

/// <summary>
/// 获得扣率模板
/// </summary>
public class UserApp_getGifTypeSQLTemplate : System.Web.UI.Page
{
    protected HtmlForm form1;

    /// <summary>
    /// Picks one of four outputs from two inputs. With a positive numeric id, the stored template
    /// is loaded and either the tiered grid (gifttype 0) or the single-rate list is filled from it.
    /// Without one, the same two layouts are written blank. gifttype defaults to 1, so a request
    /// naming only an id gets the single-rate list. A gifttype that is not an integer makes
    /// int.Parse throw before any markup is written.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the fragment as not cacheable and already expired, so a browser fetching it again
        // after a template is edited receives the current rates rather than a stored copy.
        Response.CacheControl = "no-cache";
        Response.Expires = -1;
        // Must run before the id branch: it fills userID from the session, and the ownership test
        // below compares against that field, which stays 0 until set. When the session holds no
        // usable user id, it writes a redirect script and ends the response, so nothing below
        // runs.
        CheckUser();   
        // The request key is spelled gifttype while the local is giftype. Request[...] looks in
        // the query string, form, cookies and server variables, so the value may come from any of
        // them. A missing or empty value falls back to "1" on the next line.
        string giftype = Request["gifttype"];
        string id = Request["id"];
        if (string.IsNullOrEmpty(giftype))
            giftype = "1";
        // Only an id made wholly of digits and not equal to zero selects a stored template: "12"
        // passes, while "0", "-3", "12a" and an absent id fall to the blank-form branch. The lazy
        // +? behaves like + here because both anchors force the whole string to match. A digit
        // string too long for an int passes the pattern but makes int.Parse throw.
        if (!string.IsNullOrEmpty(id) && Regex.IsMatch(id, @"^\d+?$") && int.Parse(id) != 0)
        {
            // Loads the template row by its numeric key. Each of its string properties belongs to
            // one payment channel and holds either a single rate or the tier list parsed below.
            SystemModel.Template.TemplateSQLModel model = SystemBLL.Template.TemplateSQLBLL.GetModel(int.Parse(id));
            // Ownership check: a template belonging to a different user ends the response with
            // nothing written, so the caller receives an empty body.
            if (model.UserId != userID) Response.End();
            // The three builders are used differently per branch. In the tiered branch, result
            // gathers channel rows and result1 the wrapper, header and one-key rows. In the filled
            // single-rate branch, result holds the wrapper and result1 the rows. result2 is used
            // only for the blank single-rate list.
            var result = new StringBuilder();
            var result1 = new StringBuilder();
            var result2 = new StringBuilder();
            // Channel strings in a fixed order whose positions 0 to 21 match the cases of
            // SetChannel and the row order of AppendRandomScaleTemplate. The loop pairs
            // channelRates[i] with the label and input name that SetChannel(i) sets, so reordering
            // either side puts values under the wrong labels. The array has 22 entries, matching
            // the loop bound of 22.
            var channelRates = new[]{
                model.wyzf, model.zfb, model.cft, model.ltczk, model.szxqgk,model.szxdfk,model.sdykt,
                model.jwykt,model.qbk, model.ztykt,   model.jyykt, model.wmykt, model.wyykt, model.shykt,
                model.dxczk, model.thykt, model.wyzfk, model.wyqsczk, model.gyykt, model.zyykt, model.txykt,
                model.dxzf};
            // gifttype 0 produces the tiered grid: seven amount columns by 22 channel rows, each
            // cell a percentage.
            if (int.Parse(giftype) == 0)//随机扣率
            {
                // result1 receives the list opening, header and one-key rows, while channel rows
                // collect in result. This lets the header be finalised after every channel is
                // parsed and still appear first in the output.
                result1.Append(@"            <ul id=""p-scale-ul"">");
                // Shared by all channels: each parsed tier writes its amount into the slot named
                // by its index. Later channels overwrite earlier ones slot by slot, and a slot set
                // by only one channel keeps that value. The header thus shows the union of all
                // channels' amounts, with the last channel winning on each slot.
                string[] moneys = new string[7];
                // Default header used when no channel holds tier data: a below-50 column followed
                // by at-least columns for 50, 100, 300, 500, 1000 and 2000. It is replaced as soon
                // as one channel's tiers are parsed.
                string moneyHeader = @"<li><label class=""p-header-fill""></label>" +
                    @"<span class='p-scale-header-input'>不足<input name='moneys' value='50' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                    @"<span class='p-scale-header-input'>满<input name='moneys' value='50' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                    @"<span class='p-scale-header-input'>满<input name='moneys' value='100' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                    @"<span class='p-scale-header-input'>满<input name='moneys' value='300' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                    @"<span class='p-scale-header-input'>满<input name='moneys' value='500' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                    @"<span class='p-scale-header-input'>满<input name='moneys' value='1000' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                    @"<span class='p-scale-header-input'>满<input name='moneys' value='2000' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                    "</li>";
                /*
                 添加一键设置比例
                  * */
                string oneKeyLine = @"<li><label class=""p-scale-channel-name one-key"">一键设置比例</label>" +
                    @"<span class='p-scale-item-input'><input index='i0' class='text_input scale_input set-listen' />%</span>" +
                    @"<span class='p-scale-item-input'><input index='i1' class='text_input scale_input set-listen' />%</span>" +
                    @"<span class='p-scale-item-input'><input index='i2' class='text_input scale_input set-listen' />%</span>" +
                    @"<span class='p-scale-item-input'><input index='i3' class='text_input scale_input set-listen' />%</span>" +
                    @"<span class='p-scale-item-input'><input index='i4' class='text_input scale_input set-listen' />%</span>" +
                    @"<span class='p-scale-item-input'><input index='i5' class='text_input scale_input set-listen' />%</span>" +
                    @"<span class='p-scale-item-input'><input index='i6' class='text_input scale_input set-listen' />%</span>" +
                    "</li>";
                //遍历每个通道，赋值
                for (int i = 0; i < 22; i++)
                {
                    // Sets the channelName and channelInputName fields for index i. Both row
                    // builders below read those fields, so this call must come first in each
                    // iteration.
                    SetChannel(i);
                    // A null or empty channel string yields a row of seven blank inputs through
                    // the else branch.
                    if (!string.IsNullOrEmpty(channelRates[i]))
                    {
                        // Created fresh for each channel, unlike moneys. A column without a tier
                        // keeps a null slot, which concatenates as an empty value attribute rather
                        // than inheriting the previous channel's rate.
                        string[] rates = new string[7];
                        // A comma after the first character marks tier data of the form
                        // index:amount,rate. A plain value such as "85" has no comma and goes to
                        // the else branch.
                        if (channelRates[i].IndexOf(',') > 0)
                        {
                            // A '|' past the first character means several tiers joined by '|',
                            // for example "0:50,80|1:50,85|". Otherwise the whole string is one
                            // tier.
                            if (channelRates[i].IndexOf('|') > 0)
                            {
                                // Splitting "0:50,80|1:50,85|" on '|' gives "0:50,80", "1:50,85"
                                // and a trailing empty piece.
                                var tiers = channelRates[i].Split('|');
                                foreach (var item in tiers)
                                {
                                    // Skips the empty piece left after a trailing '|' or between
                                    // doubled separators.
                                    if (!string.IsNullOrEmpty(item))
                                    {
                                        // For "1:50,85", splitting on ':' gives "1" and "50,85",
                                        // and splitting the second part on ',' gives amount "50"
                                        // and rate "85". A piece without ':' makes index [1] throw
                                        // IndexOutOfRangeException.
                                        var moneyAndRate = (item.Split(':'))[1].Split(',');
                                        // The number before ':' selects the column and must be 0
                                        // to 6 to fit the seven-slot arrays; "1:50,85" stores "50"
                                        // in moneys[1]. A larger index throws
                                        // IndexOutOfRangeException.
                                        moneys[int.Parse((item.Split(':'))[0])] = moneyAndRate[0];
                                        // The rate goes to the same column, so a tier's amount and
                                        // rate stay aligned: rates[1] becomes "85".
                                        rates[int.Parse((item.Split(':'))[0])] = moneyAndRate[1];
                                    }
                                }
                            }
                            else
                            {
                                // Single tier without '|', such as "3:300,90": moneys[3] becomes
                                // "300" and rates[3] becomes "90", leaving this channel's other
                                // six rate columns empty.
                                var moneyAndRate = (channelRates[i].Split(':'))[1].Split(',');
                                moneys[int.Parse((channelRates[i].Split(':'))[0])] = moneyAndRate[0];
                                rates[int.Parse((channelRates[i].Split(':'))[0])] = moneyAndRate[1];
                            }
                            // Rebuilt after every channel with tier data, so the final text
                            // reflects moneys after the last such channel. Slots that no channel
                            // has set are null and render as empty inputs. All seven inputs share
                            // the name moneys, so a posted form carries them in column order.
                            moneyHeader = @"                <li><label class=""p-header-fill""></label>" +
                                @"<span class='p-scale-header-input'>不足<input name='moneys' value='" + moneys[0] + @"' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                                @"<span class='p-scale-header-input'>满<input name='moneys' value='" + moneys[1] + @"' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                                @"<span class='p-scale-header-input'>满<input name='moneys' value='" + moneys[2] + @"' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                                @"<span class='p-scale-header-input'>满<input name='moneys' value='" + moneys[3] + @"' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                                @"<span class='p-scale-header-input'>满<input name='moneys' value='" + moneys[4] + @"' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                                @"<span class='p-scale-header-input'>满<input name='moneys' value='" + moneys[5] + @"' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                                @"<span class='p-scale-header-input'>满<input name='moneys' value='" + moneys[6] + @"' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
                                "</li>";
                            // One row per channel: seven percentage inputs all named by
                            // channelInputName, with classes i0-c to i6-c marking the column, plus
                            // a hidden channelNames input carrying the same name. A posted form
                            // therefore lists which channel rows it contains. For the example
                            // "0:50,80|1:50,85|" stored in wyzf, row c1 shows 80 and 85 in the
                            // first two columns and empty cells elsewhere.
                            result.Append(@"                <li><label class=""p-scale-channel-name"">" + channelName + @"</label>" +
                                           @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i0-c"" value=""" + rates[0] + @"""/>%</span>" +
                                           @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i1-c"" value=""" + rates[1] + @"""/>%</span>" +
                                           @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i2-c"" value=""" + rates[2] + @"""/>%</span>" +
                                           @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i3-c"" value=""" + rates[3] + @"""/>%</span>" +
                                           @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i4-c"" value=""" + rates[4] + @"""/>%</span>" +
                                           @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i5-c"" value=""" + rates[5] + @"""/>%</span>" +
                                           @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i6-c"" value=""" + rates[6] + @"""/>%</span>" +
                                           @"<input type=""hidden"" name=""channelNames"" value=""" + channelInputName + @"""/></li>");
                        }
                        else
                        {
                            // A non-empty channel string without a comma past its first character
                            // is not parsed as tiers. Instead, the blank tiered template is
                            // appended to result and written, and the response ends here, so later
                            // channels are never reached.
                            AppendRandomScaleTemplate(result);
                            Response.Write(result.ToString());
                            Response.End();
                        }
                    }
                    else
                        result.Append(@"                <li><label class=""p-scale-channel-name"">" + channelName + @"</label>" +
                                          @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                                          @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                                          @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                                          @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                                          @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                                          @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                                          @"<span class=""p-scale-item-input""><input name=" + channelInputName + @" class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                                          @"<input type=""hidden"" name=""channelNames"" value=""" + channelInputName + @"""/></li>");
                }
                // Assembles the fragment in display order: the amount header, the one-key row,
                // then the 22 channel rows built in the loop, closed by the list end tag.
                result1.Append(moneyHeader);
                result1.Append(oneKeyLine);
                result1.Append(result.ToString());
                result1.Append("            </ul>");
                // Writes the assembled grid and ends the response, so no other branch runs in the
                // same request.
                Response.Write(result1.ToString());
                Response.End();
            }
            else
            {
                // Single-rate mode, where only wyzf is inspected. When wyzf is empty or holds a
                // '|' past its first character, the record is treated as having no single rates
                // and the blank list is written. A record whose wyzf is "85" goes to the filled
                // list instead.
                if (string.IsNullOrEmpty(model.wyzf) || model.wyzf.IndexOf('|') > 0)
                {
                    // One-key control: a text box and a button whose title says it copies the
                    // box's number into every rate input below. maxlength 6 limits each rate field
                    // to six characters.
                    result2.Append(@"<span class=""onekey-wrap""><input id=""oneKey"" class=""scale_input text_input noime"" maxlength=""6""/>" +
                        @"<a class=""button-wrap btn1-2"" id=""onekey-btn"" title=""将左边输入框的数字复制到以下所有比例输入框中"">一键填写</a></span>");
                    // Each item's input name equals the template property it stands for, so a
                    // posted form names its fields wyzf, zfb and so on, in the same order as
                    // channelRates.
                    result2.Append(@"            <ul id=""g-scale-ul"">");
                    // No value attribute is written, so every input starts empty whatever the
                    // stored record holds.
                    result2.Append(@"                <li><label>网银支付</label><input name=""wyzf"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>支付宝</label><input name=""zfb"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>财付通</label><input name=""cft"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>联通充值卡</label><input name=""ltczk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>神州行全国卡</label><input name=""szxqgk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>神州行地方卡</label><input name=""szxdfk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>盛大一卡通</label><input name=""sdykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>骏网一卡通</label><input name=""jwykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>QB卡</label><input name=""qbk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>征途一卡通</label><input name=""ztykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>久游一卡通</label><input name=""jyykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>完美一卡通</label><input name=""wmykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>网易一卡通</label><input name=""wyykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>搜狐一卡通</label><input name=""shykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>电信充值卡</label><input name=""dxczk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>天宏一卡通</label><input name=""thykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>51支付卡</label><input name=""wyzfk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>5173充值卡</label><input name=""wyqsczk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>光宇一卡通</label><input name=""gyykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>纵游一卡通</label><input name=""zyykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"                <li><label>天下一卡通</label><input name=""txykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    // The last channel, dxzf, gets the red label class here, in the filled list
                    // and in the tiered template.
                    result2.Append(@"                <li><label class=""red"">短信支付</label><input name=""dxzf"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                    result2.Append(@"            </ul>");
                    // Writes the blank single-rate list and ends the response.
                    Response.Write(result2.ToString());
                    Response.End();
                }
                else
                {
                    // Here result holds the one-key control and the list opening, while result1
                    // collects the 22 filled items; the two are joined at the end.
                    result.Append(@"<span class=""onekey-wrap""><input id=""oneKey"" class=""scale_input text_input noime"" maxlength=""6""/>" +
                        @"<a class=""button-wrap btn1-2"" id=""onekey-btn"" title=""将左边输入框的数字复制到以下所有比例输入框中"">一键填写</a></span>");
                    result.Append(@"            <ul id=""g-scale-ul"">");
                    // Each value attribute takes the stored string as it is; a null property
                    // concatenates as an empty value.
                    result1.Append(@"                <li><label>网银支付</label><input name=""wyzf"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.wyzf + @"""/>%</li>");
                    result1.Append(@"                <li><label>支付宝</label><input name=""zfb"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.zfb + @"""/>%</li>");
                    result1.Append(@"                <li><label>财付通</label><input name=""cft"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.cft + @"""/>%</li>");
                    result1.Append(@"                <li><label>联通充值卡</label><input name=""ltczk"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.ltczk + @"""/>%</li>");
                    result1.Append(@"                <li><label>神州行全国卡</label><input name=""szxqgk"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.szxqgk + @"""/>%</li>");
                    result1.Append(@"                <li><label>神州行地方卡</label><input name=""szxdfk"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.szxdfk + @"""/>%</li>");
                    result1.Append(@"                <li><label>盛大一卡通</label><input name=""sdykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.sdykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>骏网一卡通</label><input name=""jwykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.jwykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>QB卡</label><input name=""qbk"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.qbk + @"""/>%</li>");
                    result1.Append(@"                <li><label>征途一卡通</label><input name=""ztykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.ztykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>久游一卡通</label><input name=""jyykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.jyykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>完美一卡通</label><input name=""wmykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.wmykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>网易一卡通</label><input name=""wyykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.wyykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>搜狐一卡通</label><input name=""shykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.shykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>电信充值卡</label><input name=""dxczk"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.dxczk + @"""/>%</li>");
                    result1.Append(@"                <li><label>天宏一卡通</label><input name=""thykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.thykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>51支付卡</label><input name=""wyzfk"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.wyzfk + @"""/>%</li>");
                    result1.Append(@"                <li><label>5173充值卡</label><input name=""wyqsczk"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.wyqsczk + @"""/>%</li>");
                    result1.Append(@"                <li><label>光宇一卡通</label><input name=""gyykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.gyykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>纵游一卡通</label><input name=""zyykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.zyykt + @"""/>%</li>");
                    result1.Append(@"                <li><label>天下一卡通</label><input name=""txykt"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.txykt + @"""/>%</li>");
                    result1.Append(@"                <li><label class=""red"">短信支付</label><input name=""dxzf"" class=""scale_input text_input noime"" maxlength=""6"" value=""" + model.dxzf + @"""/>%</li>");
                    // Appends the items after the list opening, then closes the list. This gives
                    // the same structure as the blank list, but with stored values.
                    result.Append(result1.ToString());
                    result.Append("            </ul>");
                    // Writes the filled list and ends the response.
                    Response.Write(result.ToString());
                    Response.End();
                }
            }
        }
        else
        {
            // No usable id: only blank forms are written, with the layout chosen by gifttype
            // alone.
            var result1 = new StringBuilder();
            // As in the other branch, gifttype must parse as an integer: 0 selects the tiered grid
            // and any other integer the single-rate list.
            if (int.Parse(giftype) == 0)//随机扣率
            {
                // Writes the grid with default amounts and empty rates for all 22 channels.
                AppendRandomScaleTemplate(result1);
                Response.Write(result1.ToString());
                Response.End();
            }
            else
            {
                // Same blank single-rate list as the one written for a stored template without
                // single rates, built without loading any template.
                result1.Append(@"<span class=""onekey-wrap""><input id=""oneKey"" class=""scale_input text_input noime"" maxlength=""6""/>" +
                        @"<a class=""button-wrap btn1-2"" id=""onekey-btn"" title=""将左边输入框的数字复制到以下所有比例输入框中"">一键填写</a></span>");
                result1.Append(@"            <ul id=""g-scale-ul"">");
                result1.Append(@"                <li><label>网银支付</label><input name=""wyzf"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>支付宝</label><input name=""zfb"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>财付通</label><input name=""cft"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>联通充值卡</label><input name=""ltczk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>神州行全国卡</label><input name=""szxqgk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>神州行地方卡</label><input name=""szxdfk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>盛大一卡通</label><input name=""sdykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>骏网一卡通</label><input name=""jwykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>QB卡</label><input name=""qbk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>征途一卡通</label><input name=""ztykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>久游一卡通</label><input name=""jyykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>完美一卡通</label><input name=""wmykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>网易一卡通</label><input name=""wyykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>搜狐一卡通</label><input name=""shykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>电信充值卡</label><input name=""dxczk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>天宏一卡通</label><input name=""thykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>51支付卡</label><input name=""wyzfk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>5173充值卡</label><input name=""wyqsczk"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>光宇一卡通</label><input name=""gyykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>纵游一卡通</label><input name=""zyykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label>天下一卡通</label><input name=""txykt"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"                <li><label class=""red"">短信支付</label><input name=""dxzf"" class=""scale_input text_input noime"" maxlength=""6""/>%</li>");
                result1.Append(@"            </ul>");
                // Writes the blank list and ends the response.
                Response.Write(result1.ToString());
                Response.End();
            }
        }

    }

    /// <summary>
    /// 输出空白的随机扣率模板
    /// </summary>
    /// <param name="result1"></param>
    private void AppendRandomScaleTemplate(StringBuilder result1)
    {
        // Appends the blank tiered grid to the caller's builder without clearing it; the caller
        // does the writing. Its rows spell out by hand what the loop in Page_Load builds for a
        // record whose channels are all empty. A layout change in one place must be copied to the
        // other to keep the two grids alike.
        result1.Append(@"            <ul id=""p-scale-ul"">");
        // Default amount header with the same seven defaults as the initial moneyHeader value in
        // Page_Load.
        result1.Append(@"                <li><label class=""p-header-fill""></label>" +
            @"<span class='p-scale-header-input'>不足<input name='moneys' value='50' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
            @"<span class='p-scale-header-input'>满<input name='moneys' value='50' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
            @"<span class='p-scale-header-input'>满<input name='moneys' value='100' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
            @"<span class='p-scale-header-input'>满<input name='moneys' value='300' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
            @"<span class='p-scale-header-input'>满<input name='moneys' value='500' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
            @"<span class='p-scale-header-input'>满<input name='moneys' value='1000' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
            @"<span class='p-scale-header-input'>满<input name='moneys' value='2000' class='text_input scale_input' />元&nbsp;&nbsp;</span>" +
            "</li>");
        // One-key row: its inputs carry index values i0 to i6 and the set-listen class. Those
        // index values match the i0-c to i6-c column classes on every channel row.
        result1.Append(@"                <li><label class=""p-scale-channel-name one-key"">一键设置比例</label>" +
            @"<span class='p-scale-item-input'><input index='i0' class='text_input scale_input set-listen' />%</span>" +
            @"<span class='p-scale-item-input'><input index='i1' class='text_input scale_input set-listen' />%</span>" +
            @"<span class='p-scale-item-input'><input index='i2' class='text_input scale_input set-listen' />%</span>" +
            @"<span class='p-scale-item-input'><input index='i3' class='text_input scale_input set-listen' />%</span>" +
            @"<span class='p-scale-item-input'><input index='i4' class='text_input scale_input set-listen' />%</span>" +
            @"<span class='p-scale-item-input'><input index='i5' class='text_input scale_input set-listen' />%</span>" +
            @"<span class='p-scale-item-input'><input index='i6' class='text_input scale_input set-listen' />%</span>" +
            "</li>");
        // Channel rows follow the order of SetChannel cases 0 to 21, each with the input name that
        // SetChannel assigns. A posted blank grid and a posted filled grid therefore name channels
        // alike. This first row uses c1.
        result1.Append(@"                <li><label class=""p-scale-channel-name"">网银支付</label>" +
                         @"<span class=""p-scale-item-input""><input name=c1 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c1 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c1 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c1 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c1 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c1 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c1 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c1""/></li>");
        // Second row, c2, matching SetChannel case 1.
        result1.Append(@"                <li><label class=""p-scale-channel-name"">支付宝</label>" +
                         @"<span class=""p-scale-item-input""><input name=c2 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c2 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c2 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c2 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c2 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c2 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c2 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c2""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">财付通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c3 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c3 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c3 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c3 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c3 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c3 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c3 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c3""/></li>");
        // Input names do not run in row order. This fourth row uses c8, the fifth c7 and the sixth
        // c24, as in SetChannel cases 3, 4 and 5.
        result1.Append(@"                <li><label class=""p-scale-channel-name"">联通充值卡</label>" +
                         @"<span class=""p-scale-item-input""><input name=c8 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c8 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c8 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c8 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c8 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c8 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c8 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c8""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">神州行全国卡</label>" +
                         @"<span class=""p-scale-item-input""><input name=c7 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c7 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c7 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c7 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c7 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c7 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c7 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c7""/></li>");
        // Sixth row, c24, pairs with SetChannel case 5 and with model.szxdfk in the loop version
        // of this grid.
        result1.Append(@"                <li><label class=""p-scale-channel-name"">神州行地方卡</label>" +
                         @"<span class=""p-scale-item-input""><input name=c24 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c24 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c24 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c24 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c24 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c24 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c24 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c24""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">盛大一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c9 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c9 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c9 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c9 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c9 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c9 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c9 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c9""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">骏网一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c10 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c10 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c10 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c10 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c10 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c10 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c10 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c10""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">QB卡</label>" +
                         @"<span class=""p-scale-item-input""><input name=c11 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c11 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c11 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c11 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c11 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c11 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c11 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c11""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">征途一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c12 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c12 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c12 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c12 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c12 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c12 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c12 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c12""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">久游一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c13 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c13 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c13 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c13 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c13 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c13 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c13 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c13""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">完美一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c14 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c14 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c14 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c14 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c14 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c14 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c14 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c14""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">网易一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c15 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c15 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c15 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c15 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c15 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c15 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c15 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c15""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">搜狐一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c16 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c16 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c16 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c16 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c16 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c16 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c16 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c16""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">电信充值卡</label>" +
                         @"<span class=""p-scale-item-input""><input name=c17 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c17 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c17 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c17 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c17 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c17 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c17 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c17""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">天宏一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c18 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c18 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c18 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c18 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c18 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c18 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c18 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c18""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">51支付卡</label>" +
                         @"<span class=""p-scale-item-input""><input name=c19 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c19 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c19 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c19 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c19 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c19 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c19 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c19""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">5173充值卡</label>" +
                         @"<span class=""p-scale-item-input""><input name=c20 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c20 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c20 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c20 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c20 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c20 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c20 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c20""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">光宇一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c21 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c21 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c21 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c21 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c21 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c21 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c21 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c21""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">纵游一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c22 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c22 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c22 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c22 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c22 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c22 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c22 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c22""/></li>");
        result1.Append(@"                <li><label class=""p-scale-channel-name"">天下一卡通</label>" +
                         @"<span class=""p-scale-item-input""><input name=c23 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c23 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c23 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c23 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c23 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c23 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c23 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c23""/></li>");
        // The last row, with the red label, is named c4 to match SetChannel case 21, so c4 comes
        // after c23 in the grid.
        result1.Append(@"                <li><label class=""p-scale-channel-name red"">短信支付</label>" +
                         @"<span class=""p-scale-item-input""><input name=c4 class=""text_input scale_input i0-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c4 class=""text_input scale_input i1-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c4 class=""text_input scale_input i2-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c4 class=""text_input scale_input i3-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c4 class=""text_input scale_input i4-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c4 class=""text_input scale_input i5-c"" value=""""/>%</span>" +
                         @"<span class=""p-scale-item-input""><input name=c4 class=""text_input scale_input i6-c"" value=""""/>%</span>" +
                         @"<input type=""hidden"" name=""channelNames"" value=""c4""/></li>");
        // Closes the list opened at the start of this method.
        result1.Append("            </ul>");
    }

    /// <summary>
    /// 检查用户
    /// </summary> 
    private void CheckUser()
    {
        // Any exception during the conversion is treated as an expired login. A missing session
        // entry fails on ToString, and a value that is not an integer string fails in
        // Convert.ToInt32.
        try
        {
            userID = Convert.ToInt32(Session["userID"].ToString());
        }
        catch
        {
            // Writes a script that shows a login-timeout alert and sends the top-level window to
            // Default.aspx one folder up. A page shown inside a frame therefore redirects the
            // whole window.
            Response.Write("<script>alert('登陆超时！');top.location = '../Default.aspx';</script>");
            // Ends the response so Page_Load does not continue with userID still 0.
            Response.End();
        }
    }
    /// <summary>
    /// 扣率ID转换渠道值
    /// </summary>
    /// <param name="index"></param>
    private void SetChannel(int index)
    { 
        // Maps a loop index 0 to 21 to a display label and a form input name. The labels follow
        // the channelRates order, while the input names do not follow index order. An index
        // outside 0 to 21 matches no case and leaves both fields unchanged.
        switch (index)
        {
            // Index 0 is the first entry of channelRates, model.wyzf, shown with input name c1.
            case 0:
                channelName = "网银支付";
                channelInputName = "c1";
                break;
            case 1:
                channelName = "支付宝";
                channelInputName = "c2";
                break;
            case 2:
                channelName = "财付通";
                channelInputName = "c3";
                break;
            case 3:
                channelName = "联通充值卡";
                channelInputName = "c8";
                break;
            // Cases 3, 4 and 5 yield c8, c7 and c24, so the number in the input name is not
            // derived from the index.
            case 4:
                channelName = "神州行全国卡";
                channelInputName = "c7";
                break;
            case 5:
                channelName = "神州行地方卡";
                channelInputName = "c24";
                break;
            case 6:
                channelName = "盛大一卡通";
                channelInputName = "c9";
                break;
            case 7:
                channelName = "骏网一卡通";
                channelInputName = "c10";
                break;
            case 8:
                channelName = "QB卡";
                channelInputName = "c11";
                break;
            case 9:
                channelName = "征途一卡通";
                channelInputName = "c12";
                break;
            case 10:
                channelName = "久游一卡通";
                channelInputName = "c13";
                break;
            case 11:
                channelName = "完美一卡通";
                channelInputName = "c14";
                break;
            case 12:
                channelName = "网易一卡通";
                channelInputName = "c15";
                break;
            case 13:
                channelName = "搜狐一卡通";
                channelInputName = "c16";
                break;
            case 14:
                channelName = "电信充值卡";
                channelInputName = "c17";
                break;
            case 15:
                channelName = "天宏一卡通";
                channelInputName = "c18";
                break;
            case 16:
                channelName = "51支付卡";
                channelInputName = "c19";
                break;
            case 17:
                channelName = "5173充值卡";
                channelInputName = "c20";
                break;
            case 18:
                channelName = "光宇一卡通";
                channelInputName = "c21";
                break;
            case 19:
                channelName = "纵游一卡通";
                channelInputName = "c22";
                break;
            case 20:
                channelName = "天下一卡通";
                channelInputName = "c23";
                break;
            // The last index, 21, pairs with model.dxzf, the last entry of channelRates, and gets
            // c4.
            case 21:
                channelName = "短信支付";
                channelInputName = "c4";
                break;
        }
    }

    /// <summary>
    /// Session user id filled by CheckUser; it stays 0 until then. The ownership test in Page_Load
    /// compares each template's owner against it.
    /// </summary>
    private int userID = 0;
    /// <summary>
    /// Display label of the channel currently being rendered. SetChannel writes it, and the row
    /// builders read it in the same loop iteration.
    /// </summary>
    private string channelName = "";
    /// <summary>
    /// Form input name for the current channel, such as c1. It serves both as the name of the seven
    /// rate inputs and as the hidden channelNames value.
    /// </summary>
    private string channelInputName = "";
}
