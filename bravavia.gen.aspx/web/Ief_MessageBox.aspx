<%@ Page Language="C#" AutoEventWireup="false" EnableViewState="false" %>
<%@ Import Namespace="bravavia.gen.aspx.browser" %>
<%--
  The message box an action block asked for (ASPXMessageBox), opened by the window page while the
  block waits. A button puts its answer in the window page's field mbResult; the window page then
  posts its form, and the block goes on with that answer.
--%>
<script runat="server">
    ASPXMessageBox box;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        box = ASPXMessageBox.Get(Session.SessionID);
    }

    // The window is the page itself, not the first frame of a frameset: its field and flag are
    // the opening window's own.
    string DefaultButton()
    {
        return box.DefaultButton.Replace("dialogArguments.frames[0].", "owner.").Replace("dialogArguments.", "owner.");
    }
</script>
<html>
<head>
  <title><%= box == null ? "" : HttpUtility.HtmlEncode(box.Title) %></title>
  <script type="text/javascript">
    // the window page: the argument of a modal dialog, or the opener of a window
    var owner = window.dialogArguments || window.opener;

    function doClick(answer) {
      owner.genGetElementById('mbResult').value = answer;
      owner.mbClicked = true;
      if (!window.dialogArguments) owner.document.forms[0].submit();
      window.close();
    }
  </script>
</head>
<body>
<% if (box == null) { %>
  <p>No message box is waiting.</p>
<% } else { %>
  <form name="FORM1" id="FORM1" onsubmit="return false;">
    <table width="100%"><tr><td width="15%" align="center"><%= box.IconStyle %></td><td><%= HttpUtility.HtmlEncode(box.Message) %></td></tr></table>
    <table width="100%"><tr><%= box.ButtonStyle %></tr></table>
  </form>
  <script type="text/javascript"><%= DefaultButton() %></script>
<% } %>
</body>
</html>
