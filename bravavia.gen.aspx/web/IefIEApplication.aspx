<%@ Page Language="C#" AutoEventWireup="false" %>
<%@ Import Namespace="bravavia.gen.aspx" %>
<%@ Import Namespace="bravavia.gen.aspx.browser" %>
<%--
  The page that shows the application's current window. ASPAdapter starts the application and
  redirects here; the window's controls post back to this page, which hands the request to the
  application and shows the window it has current afterwards. A message box an action block asks
  for is shown from here by Ief_MessageBox.aspx.
--%>
<script runat="server">
    bravavia.gen.aspx.Application app;
    int windowId;
    bool redirected;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        app = (bravavia.gen.aspx.Application)Session[ASPAdapter.ASPX_SESSION];
        if (app == null) return;
        app.Context = Context;
        windowId = Convert.ToInt32(app.WindowId);
        bravavia.gen.wmrt.Window window = app.GetWindow(windowId);
        // controls an earlier request built belong to its page: this page builds its own
        window.UnLoad();
        window = app.GetWindow(windowId);
        DocStyle docStyle = new DocStyle();
        docStyle.ID = DocStyle.IdName;
        docStyle.ThisWindow = window;
        docStyle.Width = (int)(window.Width * BrowserControl.XFactor);
        docStyle.Height = (int)(window.Height * BrowserControl.YFactor);
        docStyle.SetBodyStyle();
        Form1.Controls.Add(docStyle);
        foreach (System.Web.UI.Control control in window.ChildControls)
            Form1.Controls.Add(control);
        // the controls post back through __doPostBack
        ClientScript.GetPostBackEventReference(this, "");
        // the answer to a message box an action block waits for goes back in this field
        if (ASPXMessageBox.Get(Session.SessionID) != null) ClientScript.RegisterHiddenField("mbResult", "");
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (app != null && !IsPostBack) app.RefreshWindow(windowId);
    }

    // The controls' events are in the session now: the application processes them, then the
    // window it shows is displayed afresh.
    protected override void OnLoadComplete(EventArgs e)
    {
        base.OnLoadComplete(e);
        if (app == null || !IsPostBack) return;
        app.ProcessRequest(Context);
        Response.Redirect(Browser.IefApplication(Context) + Browser.UrlParms(Context), false);
        redirected = true;
    }

    protected override void Render(HtmlTextWriter writer)
    {
        if (!redirected) base.Render(writer);
    }

    // Alerts the window manager queued, an error the runtime reported, and what the controls
    // asked to run once the page has loaded.
    string Messages()
    {
        System.Text.StringBuilder script = new System.Text.StringBuilder();
        System.Collections.IList onLoad = Session["WindowOnLoad"] as System.Collections.IList;
        script.Append("function windowOnLoad() {\n");
        if (onLoad != null) foreach (string statement in onLoad) script.Append(statement).Append('\n');
        // A waiting message box: a modal dialog shows it until answered, then the form takes the
        // answer to the block; where there is no modal dialog, the box posts the form itself.
        ASPXMessageBox box = ASPXMessageBox.Get(Session.SessionID);
        if (box != null) script.Append("mbClicked = false;\nif (window.showModalDialog) {\n").Append(box.WindowHandle)
            .Append("\ndocument.forms[0].submit();\n} else window.open('Ief_MessageBox.aspx', 'MessageBox', 'width=420,height=200');\n");
        script.Append("}\n");
        Session.Remove("WindowOnLoad");
        System.Collections.IList alerts = Session["ASPXAlerts"] as System.Collections.IList;
        if (alerts != null) foreach (string alert in alerts) script.Append(alert).Append('\n');
        Session.Remove("ASPXAlerts");
        string error = Session["TIRError"] as string;
        if (error != null) script.Append("alert('" + error.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n") + "');\n");
        Session.Remove("TIRError");
        return script.ToString();
    }
</script>
<html>
<head>
  <title></title>
  <script type="text/javascript" src="ief.js"></script>
</head>
<body class="bodyLayer">
  <% if (app == null) { %><p>The application's session has ended: start it again from its .ashx address.</p><% } %>
  <form id="Form1" runat="server"></form>
  <script type="text/javascript"><%= app == null ? "" : Messages() %></script>
</body>
</html>
