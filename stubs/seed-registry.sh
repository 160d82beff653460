#!/bin/sh
# Stand-in for the Windows registry keys that every Windows has and that a registry made new
# by Mono lacks: All Media Extractor indexes the subkeys of HKCU\Software, HKLM\Software,
# HKCR\Folder and HKCR\.zip when it starts. Each gets one ordinary subkey, as on Windows.
# Mono keeps keys as lowercase folders: the current user's under ~/.mono/registry, the
# machine's and the classes' under /etc/mono/registry.
set -e
mkdir -p "$HOME/.mono/registry/CurrentUser/software/microsoft"
mkdir -p /etc/mono/registry/LocalMachine/software/microsoft
mkdir -p /etc/mono/registry/ClassesRoot/folder/shellex
mkdir -p /etc/mono/registry/ClassesRoot/.zip/shellnew
