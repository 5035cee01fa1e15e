#!/bin/bash
# Stand-in for SumatraPDF.exe (C:\Users\<user>\AppData\Local\SumatraPDF\SumatraPDF.exe) printing a PDF silently:
#   SumatraPDF.sh -print-to "<printer>" "<file.pdf>" -silent
# Instead of a printer, the PDF is copied to ${PRINT_STANDIN_DIR:-$HOME/Printed}/<printer>/<yyyyMMdd-HHmmss>-<file name>.
printer="" file=""
while [ $# -gt 0 ]; do
  case "$1" in
    -print-to) printer="$2"; shift ;;
    -silent) ;;
    *) file="$1" ;;
  esac
  shift
done
[ -f "$file" ] || { echo "SumatraPDF stand-in: file not found: $file" >&2; exit 1; }
dir="${PRINT_STANDIN_DIR:-$HOME/Printed}/${printer:-default}"
mkdir -p "$dir"
cp "$file" "$dir/$(date +%Y%m%d-%H%M%S)-$(basename "$file")"
echo "printed $file on ${printer:-default} -> $dir"
