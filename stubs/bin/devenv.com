#!/bin/sh
# Stand-in for Visual Studio's devenv.com / devenv.exe (not on this host): prints what it was asked
# and succeeds, failing when the solution or project it names is missing.
name=$(basename "$0")
for arg in "$@"; do
  case "$arg" in
    *.sln|*.csproj|*.vcxproj)
      if [ ! -f "$arg" ]; then
        echo "$name: $arg not found" >&2
        exit 1
      fi ;;
  esac
done
echo "$name $*"
echo "$name: done"
