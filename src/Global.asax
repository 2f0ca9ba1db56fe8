<%@ Application Inherits="NWFreight.Global" %>
