#!/usr/bin/env bash
# Starts the site as start.sh does and drives the freight page as a browser does.
cd "$(dirname "$0")" && . ./start.sh
url=http://127.0.0.1:8080/Default.aspx passed=0 failed=0
label() {  # GET, then POST back the hidden fields, the customer ID and the button
  local page fields=()
  page=$(curl -sf --retry 30 --retry-delay 1 --retry-connrefused $url)
  for field in __VIEWSTATE __EVENTVALIDATION; do
    fields+=(--data-urlencode "$field=$(grep -o "id=\"$field\" value=\"[^\"]*" <<<"$page" | cut -d'"' -f4)")
  done
  curl -sf "${fields[@]}" --data-urlencode "txtCustomerID=$1" -d btnBalance=x $url | tr '\n' ' ' |
    sed -n 's|.*<span id="lblResult">\(.*\)</span>.*|\1|p'
}
check() {  # name, label, pattern
  if [[ $2 == $3 ]]; then ((passed++)); else ((failed++)); echo "FAIL $1: $2"; fi
}
check "several orders" "$(label VINET)" 'Customer VINET has a freight total of $38.39'
check "quote and ampersand" "$(label "x'&y")" 'Customer x&#39;&amp;y not found or has no orders'
kill $database
check "stand-in stopped" "$(label VINET)" 'Snix_*'
kill $site $web
echo "$passed passed, $failed failed"
[ $failed = 0 ]
