#!/bin/bash
# Runs the built launcher as a user would: copied into package folders in a temp dir, started from /,
# with stubs/ on PATH (unless a case says otherwise), on the display that xvfb-run gives.
raiz=$PWD; tmp=$(mktemp -d); passed=0; failed=0
check() { if eval "$2"; then passed=$((passed+1)); else failed=$((failed+1)); echo "FAIL: $1"; fi; }
# pacote NAME FILE...: a package folder holding the exe and FILEs; each .ps1 records $PWD in ran.txt
pacote() {
  d=$tmp/$1; shift; mkdir -p "$d"; cp "$raiz/bin/Debug/net48/Jogar Seamless Co-op.exe" "$d/"
  for f; do mkdir -p "$d/$(dirname "$f")"; echo '$PWD.Path | Out-File ran.txt' > "$d/$f"; done
}
launch() { (cd / && PATH=${caminho-$raiz/stubs:$PATH} timeout 60 mono "$d/Jogar Seamless Co-op.exe"); }
ran() { for i in $(seq 60); do [ -f "$1/ran.txt" ] && break; sleep 0.5; done; grep -qxF "$1" "$1/ran.txt"; }
# dialog WORD...: the launcher's error dialog shows each WORD, is closed, and the exit code is 1
dialog() {
  launch & p=$!
  id=$(timeout 30 xdotool search --sync --name "Seamless Co-op" | head -1); [ "$id" ] || return 1
  for i in $(seq 20); do  # the window may show before its text is drawn
    import -window "$id" "$d.png"; texto=$(tesseract "$d.png" - 2>/dev/null); ok=1
    for w; do grep -q "$w" <<<"$texto" || ok=; done; [ $ok ] && break; sleep 0.5
  done
  xdotool key --window "$id" Return; wait $p; [ $? = 1 ] && [ $ok ]
}

pacote sem-bbport ferramentas/atualizar.ps1
check "not extracted, no bbport/: Portuguese extract message" 'LANG=pt_BR.UTF-8 dialog EXTRAIA'
pacote sem-script bbport/.keep
check "not extracted, no script: English extract message" 'LANG=en_US.UTF-8 dialog EXTRACT'
pacote sem-powershell ferramentas/atualizar.ps1 bbport/.keep
check "PowerShell cannot start: message with the JOGAR.cmd hint" 'LANG=en_US.UTF-8 caminho=/usr/bin:/bin dialog "start the game" JOGAR'

pacote atual ferramentas/atualizar.ps1 bbport/.keep
check "start: atualizar.ps1 runs in the package folder, exit 0" 'launch && ran "$d"'
pacote antigo ferramentas/jogar.ps1 bbport/.keep
check "start, older package: jogar.ps1 runs" 'launch && ran "$d"'
check "not extracted: no script ran" '! ls "$tmp"/sem-*/ran.txt &>/dev/null'
rm -rf "$tmp"
echo "$passed passed, $failed failed"; [ $failed = 0 ]
