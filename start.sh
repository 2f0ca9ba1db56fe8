#!/usr/bin/env bash
# Builds the site and starts the SQL Server stand-in, the ASP.NET FastCGI server and nginx in the
# background; the site answers at http://127.0.0.1:8080/Default.aspx.
cd "$(dirname "$0")" && dotnet build src -v q -nologo || exit 1
python3 stubs/sqlserver.py 1433 src/App_Data/Northwind.sql & database=$!
fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 >/dev/null & site=$!
nginx -p "$PWD" -c nginx.conf & web=$!
