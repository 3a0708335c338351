#!/usr/bin/env bash
# Starts everything the site needs and serves it at http://127.0.0.1:8080/ until stopped (Ctrl+C).
. "$(dirname "$0")/services.sh"
echo "Serving http://127.0.0.1:8080/Login.aspx - Ctrl+C stops"
wait
