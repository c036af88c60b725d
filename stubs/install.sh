#!/usr/bin/env bash
# Lays out the stand-ins for the programs that VsaScpiConfig finds on a Windows machine, under
# ROOT (default stubs/root), and registers them in Mono's registry as their installers would.
# Needs Mono (mcs) and gcc.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=${1:-$here/root}
mkdir -p "$root"
root=$(cd "$root" && pwd)
vsa=$root/vsa
translator=$root/translator
build=$root/build
mkdir -p "$vsa/scpi" "$vsa/Extensions/Demo/x64" "$translator/IOAdaptors" "$build"

# The analysis application: its main exe, its default SCPI module and its Extensions folder, with
# one module answering *IDN?, one without, and one in an x64 folder that the scan skips.
mcs -out:"$vsa/Agilent.SA.Vsa.Vector.exe" "$here/vsa/Vector.cs"
mcs -target:library -define:IDN -out:"$vsa/scpi/Agilent.SA.Vsa.Scpi.dll" "$here/vsa/ScpiModule.cs"
mcs -target:library -define:IDN -out:"$vsa/Extensions/Demo/Demo.Idn.Scpi.dll" "$here/vsa/ScpiModule.cs"
mcs -target:library -out:"$vsa/Extensions/Demo/Demo.Plain.Scpi.dll" "$here/vsa/ScpiModule.cs"
mcs -target:library -define:IDN -out:"$vsa/Extensions/Demo/x64/Demo.X64.Scpi.dll" "$here/vsa/ScpiModule.cs"

# The help viewer and the translator: one native program under two names.
gcc -o "$vsa/VsaHelpViewer.exe" "$here/native/standin.c"
gcc -o "$translator/Agilent.Translator.exe" "$here/native/standin.c"

# The host instrument adaptor, built against the framework stand-in, and its channel settings.
mcs -target:library -out:"$build/Agilent.Interceptor.Framework.dll" "$here/Agilent.Interceptor.Framework/ListenerConfig.cs"
mcs -target:library -r:"$build/Agilent.Interceptor.Framework.dll" -out:"$translator/IOAdaptors/HostAdaptor.dll" "$here/HostAdaptor/HostAdaptor.cs"
printf '%s\n' 'Gpib=0,7' 'Lan=' 'LanSocket=5025' 'LanTelnet=5023' 'Usb=Host Instrument,0x1234,MY00000001' > "$translator/IOAdaptors/HostAdaptor.txt"

# Windows' user32, for LD_LIBRARY_PATH.
gcc -shared -fPIC -o "$root/libuser32.so" "$here/native/user32.c"

mcs -out:"$build/Register.exe" "$here/Register.cs"
mono "$build/Register.exe" "$root"
# Mono keeps key names in lower case. The GPIB check reads the interface key's name, so its Windows
# name INTF0 is laid beside it.
ln -sfn intf0 "${MONO_REGISTRY_PATH:-/etc/mono/registry}/LocalMachine/software/agilent/io libraries/currentversion/INTF0"
echo "stand-ins laid out in $root"
