#!/usr/bin/env bash
# Starts the site with ./run and checks each job of IPOSSOLink.aspx with curl.
cd "$(dirname "$0")/.."
dotnet build src || exit 1
rm -rf src/Logs
./run > /tmp/security-run.log 2>&1 & run=$!
trap 'kill $run; wait $run' EXIT
page=http://127.0.0.1:8080/IPOSSOLink.aspx?UserId
for i in $(seq 60); do curl -sf -o /dev/null "${page%\?*}" && break; sleep 1; done
pass=0; fail=0
check() { if "${@:2}"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAILED: $1"; fi; }
grep_log() { grep -q "$1" src/Logs/Error_*.log; }
out=$(curl -s -o /dev/null -w '%{http_code} %{redirect_url}' "$page=C1001")
check "known code redirects" test "$out" = "302 http://127.0.0.1:8081/home?client=C1001"
out=$(curl -s -w ' %{http_code}' "$page=X9")
check "unknown code alerts" grep -q "alert('Invalid Client Code').* 200$" <<< "$out"
check "calls are logged" grep_log 'Request ClientCode: X9'
check "answers are logged" grep_log 'Response:{"status": "Failure"}'
pkill -P $run -f stubs/sso.py; sleep 1
check "failure alerts the user" grep -q "alert('IPO login is not available now" <<< "$(curl -s "$page=C1001")"
check "failure is logged" grep_log 'postIPOSSOLink: : .*refused'
echo "$pass passed, $fail failed"
[ $fail = 0 ]
