#!/bin/sh
# Stand-in for the update server (outside this source): serves this folder on loopback port 8765,
# where TelvaRix's App.config points Properties.Settings.RemoteManifest.
cd "$(dirname "$0")" && exec python3 -m http.server 8765 --bind 127.0.0.1
