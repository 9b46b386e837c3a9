<%@ Page Language="C#" Inherits="GarraLor.Architecture.SamplePage" %>
<html>
<body>
<ul>
<% WriteArray(); %>
</ul>
</body>
</html>
