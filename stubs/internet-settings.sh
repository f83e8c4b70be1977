#!/bin/sh
# Stand-in for what Windows already has: the HKCU Internet Settings key, which NetworkHelper opens
# for the IE proxy, and the HKLM Tcpip key of the stand-in's Ethernet adapter, whose DNS server is
# set by hand (NameServer). Mono keeps its registry under ~/.mono/registry (HKLM there too, through
# MONO_REGISTRY_PATH, so that it is writable) with lower-cased key folders, and the keys are missing
# there until they are created. Then runs the command it is given, if any.
export MONO_REGISTRY_PATH="$HOME/.mono/registry"
mkdir -p "$MONO_REGISTRY_PATH/CurrentUser/software/microsoft/windows/currentversion/internet settings"
ethernet="$MONO_REGISTRY_PATH/LocalMachine/system/currentcontrolset/services/tcpip/parameters/interfaces/{00000000-0000-0000-0000-000000000001}"
[ -e "$ethernet" ] || { mkdir -p "$ethernet" &&
    printf '<values>\n<value name="NameServer"\ntype="string">192.0.2.53</value>\n</values>\n' > "$ethernet/values.xml"; }
[ $# -eq 0 ] || exec "$@"
