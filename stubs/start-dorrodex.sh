#!/usr/bin/env bash
# Stand-in for the parent program DORRODEX, which starts the wizard: it makes sure Firebird and a
# PDF printer run, creates the payroll database from stubs/dorrodex/payroll.sql when it is missing,
# and starts EvriroSchoonmaak.exe with the parent's command line. Extra arguments (Report, Support,
# StackTrace, UitgifteDatumEvriroNr:=ddMMyyyy) are added to that command line.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)

FB_HOST="${FB_HOST:-localhost}" FB_PORT="${FB_PORT:-3050}" FB_USER="${FB_USER:-SYSDBA}"
FB_PASSWORD="${FB_PASSWORD:-masterkey}" EVRIRO_DATA="${EVRIRO_DATA:-/var/lib/evriro}"
YEAR="${YEAR:-2024}"
payroll="$EVRIRO_DATA/payroll.fdb" declarations="$EVRIRO_DATA/evriro.fdb"

if ! (exec 3<>/dev/tcp/127.0.0.1/"$FB_PORT") 2>/dev/null; then
  /etc/init.d/firebird3.0 start
  for _ in $(seq 1 60); do
    (exec 3<>/dev/tcp/127.0.0.1/"$FB_PORT") 2>/dev/null && break
    sleep 1
  done
fi
# A PDF printer (cups-pdf) stands in for the printer that the print preview needs.
pgrep -x cupsd >/dev/null || cupsd
for _ in $(seq 1 30); do lpstat -r 2>/dev/null | grep -q 'scheduler is running' && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
lpadmin -d PDF
mkdir -p "$EVRIRO_DATA"
chown firebird:firebird "$EVRIRO_DATA"
if [ ! -f "$payroll" ]; then
  { echo "CREATE DATABASE '$FB_HOST/$FB_PORT:$payroll' USER '$FB_USER' PASSWORD '$FB_PASSWORD' DEFAULT CHARACTER SET UTF8;"
    cat "$root/stubs/dorrodex/payroll.sql"; } | isql-fb -q
fi

exe="$root/bin/Debug/net48/EvriroSchoonmaak.exe"
[ -f "$exe" ] || dotnet build "$root/EvriroSchoonmaak.csproj" -nologo -v q

line=";ParentApp:=DORRODEX;Year:=$YEAR;Provider:=firebird;DataSource:=$FB_HOST;Database:=$payroll"
line+=";UserId:=$FB_USER;Password:=$FB_PASSWORD;Port:=$FB_PORT;Dialect:=3;Charset:=UTF8;ServerType:=0"
line+=";ProviderCor:=firebird;DataSourceCor:=$FB_HOST;DatabaseCor:=$declarations;UserIdCor:=$FB_USER"
line+=";PasswordCor:=$FB_PASSWORD;PortCor:=$FB_PORT;DialectCor:=3;CharsetCor:=UTF8;ServerTypeCor:=0;"
for extra in "$@"; do line+="$extra;"; done

# Windows Explorer and the desktop's program for .xls files are host programs: their stand-ins in
# stubs/bin record what they were asked to open.
export PATH="$root/stubs/bin:$PATH" EVRIRO_DATA LANG=nl_NL.UTF-8 MONO_IOMAP=all
cd "$(dirname "$exe")"
exec mono "$exe" "$line"
