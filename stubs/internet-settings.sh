#!/bin/sh
# Stand-in for what Windows already has: the HKCU Internet Settings key, which NetworkHelper opens
# for the IE proxy. Mono keeps HKCU under ~/.mono/registry with lower-cased key folders, and the
# key is missing there until it is created. Then runs the command it is given, if any.
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/internet settings"
[ $# -eq 0 ] || exec "$@"
