#!/usr/bin/env bash
# Starts the SQL Server stand-in (TDS on 127.0.0.1:1433, data in PostgreSQL 127.0.0.1:5432 postgres/postgres)
# in the background and waits until it listens. Log: /tmp/sqlserver-standin.log
set -e
cd "$(dirname "$0")"
if (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null; then echo "SQL Server stand-in already listening"; exit 0; fi
dotnet build SqlServer.csproj -c Release -nologo -v q
nohup dotnet bin/Release/SqlServer.dll > /tmp/sqlserver-standin.log 2>&1 &
for i in $(seq 1 60); do (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && { echo "SQL Server stand-in listening on 127.0.0.1:1433"; exit 0; }; sleep 1; done
cat /tmp/sqlserver-standin.log; exit 1
