/*
 * Serves a JavaScript snippet instead of a page. On a first, non-postback request it writes script
 * that moves the element floatimg diagonally around the browser window, bouncing off the edges. It
 * then ends the response. The script refers to floatimg directly, so the including page must
 * expose an element by that name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Pay_ScriptCode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {


            StartScript();

            // Ends the response right after the script so nothing from the page markup is appended
            // to the JavaScript.
            Response.End();
        }
    }
    private void StartScript()
    {

        // The element starts 20 pixels from the right edge and halfway down. step is the pixels
        // moved per tick and delay is the milliseconds between ticks.
        Response.Write("var xPos = document.body.clientWidth-20; ");
        Response.Write("var yPos = document.body.clientHeight/2; ");
        Response.Write("var step = 1; ");
        Response.Write("var delay = 5; ");
        Response.Write("var height = 0; ");
        Response.Write("var Hoffset = 0; ");
        Response.Write("var Woffset = 0; ");
        Response.Write("var yon = 0; ");
        Response.Write("var xon = 0; ");
        Response.Write("var pause = true; ");
        Response.Write("var interval; ");

        // Runs once when the script loads, before start(), to place the element at the starting
        // height.
        Response.Write("floatimg.style.top = yPos;");

        Response.Write("function changePos() { ");
        Response.Write("width = document.body.clientWidth; ");
        Response.Write("height = document.body.clientHeight; ");
        Response.Write("Hoffset = floatimg.offsetHeight; ");
        Response.Write("Woffset = floatimg.offsetWidth; ");
        // Adds the scroll offsets so the element stays within the visible area while the page is
        // scrolled.
        Response.Write("floatimg.style.left = xPos + document.body.scrollLeft; ");
        Response.Write("floatimg.style.top = yPos + document.body.scrollTop; ");
        // yon and xon are direction flags: 1 moves down or right, 0 moves up or left.
        Response.Write("if (yon) { ");
        Response.Write("yPos = yPos + step; ");
        Response.Write("}else { ");
        Response.Write("yPos = yPos - step; ");
        Response.Write("} ");
        // Each edge clamps the position and flips the flag. For example, with a window height of
        // 600 and an element 100 tall, yPos stops at 500 and then moves up.
        Response.Write("if (yPos < 0) { ");
        Response.Write("yon = 1; ");
        Response.Write("yPos = 0; ");
        Response.Write("} ");
        Response.Write("if (yPos >= (height - Hoffset)) { ");
        Response.Write("yon = 0; ");
        Response.Write("yPos = (height - Hoffset); ");
        Response.Write("} ");
        Response.Write("if (xon) { ");
        Response.Write("xPos = xPos + step; ");
        Response.Write("}else { ");
        Response.Write("xPos = xPos - step; ");
        Response.Write("} ");
        Response.Write("if (xPos < 0) { ");
        Response.Write("xon = 1; ");
        Response.Write("xPos = 0; ");
        Response.Write("} ");
        Response.Write("if (xPos >= (width - Woffset)) { ");
        Response.Write("xon = 0; ");
        Response.Write("xPos = (width - Woffset); ");
        Response.Write("} ");
        Response.Write("} ");


        Response.Write("function start() { ");
        Response.Write("floatimg.visibility = 'visible';");
        // A string argument makes setInterval evaluate changePos every delay milliseconds. The id
        // is kept so pause_resume can clear it.
        Response.Write("interval = setInterval('changePos()', delay); ");
        Response.Write("} ");

        // Each call toggles the motion. pause being true means the animation is running, so the
        // first call stops it and the next call restarts it.
        Response.Write("function pause_resume() { ");
        Response.Write("if(pause) { ");
        Response.Write("clearInterval(interval); ");
        Response.Write("pause = false; ");
        Response.Write("}else { ");
        Response.Write("interval = setInterval('changePos()',delay); ");
        Response.Write("pause = true; ");
        Response.Write("} ");
        Response.Write("} ");

        Response.Write("start(); ");

    }
}
