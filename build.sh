#!/bin/bash
# Builds every part: the native stand-ins with gcc, then every project of Briraria.slnx.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin/native
gcc -Wall -O2 -shared -fPIC -o bin/native/libkernel32.so stubs/kernel32/kernel32.c -ldl
gcc -Wall -O2 -shared -fPIC -o bin/native/FREngine.dll stubs/FREngine/native/FREngine.c
dotnet build Briraria.slnx -nologo -v:q -clp:ErrorsOnly
