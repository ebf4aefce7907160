#!/bin/sh
# Setup for the stand-in for the default web browser: registers stubs/browser as the
# default browser in Mono's file registry (what Utility.GetDefaultBrowserPath reads).
#   HKCU\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice  ProgId=StubBrowser
#   HKCR\StubBrowser\shell\open\command  (default) = "<abs path of stubs/browser>" "%1"
# Mono keeps HKCU in ~/.mono/registry/CurrentUser and HKCR in /etc/mono/registry/ClassesRoot,
# one lower-case folder per key with a values.xml; the default value has name="".
# Usage: sh stubs/register-browser.sh [--remove]
set -e
here=$(CDPATH= cd -- "$(dirname -- "$0")" && pwd)
choice="$HOME/.mono/registry/CurrentUser/software/microsoft/windows/shell/associations/urlassociations/http/userchoice"
progid="/etc/mono/registry/ClassesRoot/stubbrowser"

if [ "$1" = "--remove" ]; then
    rm -rf "$choice" "$progid"
    echo "removed $choice"
    echo "removed $progid"
    exit 0
fi

xml() { printf '%s' "$1" | sed -e 's/&/\&amp;/g' -e 's/</\&lt;/g' -e 's/>/\&gt;/g' -e 's/"/\&quot;/g'; }

mkdir -p "$choice" "$progid/shell/open/command"
printf '<values>\n<value name="ProgId"\ntype="string">StubBrowser</value>\n</values>' > "$choice/values.xml"
printf '<values>\n<value name=""\ntype="string">%s</value>\n</values>' \
    "$(xml "\"$here/browser\" \"%1\"")" > "$progid/shell/open/command/values.xml"
echo "$choice/values.xml"
echo "$progid/shell/open/command/values.xml"
