#!/usr/bin/env bash
# Stand-in for the CAD host's install, which creates the per-user preference key that RegEdit opens.
# Creates that key (the path given to OpenSubKey in RegEdit.cs) in Mono's registry, which keeps each
# key as a folder with a lower-case name under ~/.mono/registry/CurrentUser.
key=$(grep -o 'OpenSubKey(@"[^"]*"' "$(dirname "$0")/../DALTATRO/RegEdit/RegEdit.cs" | cut -d'"' -f2 | tr '\\A-Z' '/a-z')
mkdir -p "$HOME/.mono/registry/CurrentUser/$key"
