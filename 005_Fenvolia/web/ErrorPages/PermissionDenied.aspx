<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
<title>Permission Denied</title>
</head>
<body>
<h1>Permission Denied</h1>
<p>You do not have permission to view this page or to do this action. Contact your system administrator to obtain access.</p>
</body>
</html>
