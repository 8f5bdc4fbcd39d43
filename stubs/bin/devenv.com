#!/bin/sh
# Stand-in for Visual Studio's devenv.com / devenv.exe (not on this host): prints what it was asked
# and succeeds, failing when the solution or project it names is missing. It takes Windows paths,
# so backslashes are read as folder separators.
name=$(basename "$0")
for arg in "$@"; do
  file=$(printf '%s' "$arg" | tr '\\' '/')
  case "$file" in
    *.sln|*.csproj|*.vcxproj)
      if [ ! -f "$file" ]; then
        printf '%s: %s not found\n' "$name" "$file" >&2
        exit 1
      fi ;;
  esac
done
printf '%s %s\n%s: done\n' "$name" "$*" "$name"
