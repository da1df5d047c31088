#!/usr/bin/env bash
# Makes the shipped map data under data/: map libraries (DEF.ML, DEF.txt, disp1.cse) and
# map archives (*.CFA). Archives and encrypted files use the format of CLR.Archive:
# AES-128-CBC, key and IV = the 8-char archive key twice, over a zip or an XmlSerializer document.
# Needs: imagemagick (convert), zip, openssl.
set -euo pipefail
cd "$(dirname "$0")"
KEY=$(printf 'CLR.Map.CLR.Map.' | od -An -tx1 | tr -d ' \n')
enc() { openssl enc -aes-128-cbc -K "$KEY" -iv "$KEY" -in "$1" -out "$2"; }
tmp=$(mktemp -d); trap 'rm -rf "$tmp"' EXIT

gem() { # id type score x z
  echo "<FieldObject><ObjType>Gem</ObjType><ObjID>$1</ObjID><CX>$4</CX><CV>0.01</CV><CY>$5</CY><rX>0</rX><Rot>0</Rot><rZ>0</rZ><Score>$3</Score><GemType>$2</GemType></FieldObject>"
}
world() {
  cat <<W
<Width>2.4</Width><Depth>1.8</Depth><MaxLoadGem>6</MaxLoadGem>
<StartBlue><X>0.9</X><Y>0</Y><Z>-0.6</Z><W>0</W></StartBlue>
<StartRed><X>-0.9</X><Y>0</Y><Z>-0.6</Z><W>0</W></StartRed>
<TeleportBlue><Vector4><X>0.9</X><Y>0</Y><Z>0.6</Z><W>180</W></Vector4><Vector4><X>0.3</X><Y>0</Y><Z>0.6</Z><W>180</W></Vector4></TeleportBlue>
<TeleportRed><Vector4><X>-0.9</X><Y>0</Y><Z>0.6</Z><W>180</W></Vector4><Vector4><X>-0.3</X><Y>0</Y><Z>0.6</Z><W>180</W></Vector4></TeleportRed>
<FieldObjects>
<FieldObject><ObjType>OtherObject</ObjType><ObjID>1</ObjID><CX>0</CX><CV>0</CV><CY>-0.2</CY><rX>0</rX><Rot>0</Rot><rZ>0</rZ><Score>0</Score><GemType>0</GemType></FieldObject>
$(gem 2 0 10 0.6 0.2)$(gem 3 1 20 0.3 -0.3)$(gem 4 2 30 -0.3 -0.3)$(gem 2 0 10 -0.6 0.2)$(gem 3 1 20 0.5 -0.7)$(gem 4 2 30 -0.5 -0.7)
</FieldObjects>
W
}

field() { # dir
  local d=$1
  mkdir -p "$d/FieldA" "$d/FieldB" "$d/Entity" "$d/robot"
  for f in FieldA FieldB; do
    # 480x360 pixels for 2.4 x 1.8 m; pixel (px,py) is field x = (0.5-px/480)*2.4, z = (0.5-py/360)*1.8
    convert -size 480x360 xc:white -fill '#c0c0c0' -draw 'rectangle 200,10 280,70' -fill '#ff0000' -draw 'rectangle 220,20 260,50' BMP3:"$d/$f/ObjectBox.bmp"
    convert -size 480x360 xc:white -fill black -draw 'rectangle 40,140 100,200' BMP3:"$d/$f/Trap.bmp"
    convert -size 480x360 xc:white -fill '#00a000' -draw 'rectangle 380,140 440,220' BMP3:"$d/$f/SwampLand.bmp"
    convert -size 480x360 xc:white -fill '#0000ff' -draw 'rectangle 200,260 280,300' BMP3:"$d/$f/SpecialZone.bmp"
    convert -size 480x360 xc:white -fill '#808080' -draw 'rectangle 220,190 260,210' BMP3:"$d/$f/Obstacle.bmp"
    convert -size 480x360 xc:'#e8e8e8' -fill '#c0c0c0' -draw 'rectangle 200,10 280,70' -fill '#ff0000' -draw 'rectangle 220,20 260,50' \
      -fill '#303030' -draw 'rectangle 40,140 100,200' -fill '#00a000' -draw 'rectangle 380,140 440,220' \
      -fill '#8080ff' -draw 'rectangle 200,260 280,300' -fill '#808080' -draw 'rectangle 220,190 260,210' BMP3:"$d/$f/Background.bmp"
  done
  cp "$d/FieldB/ObjectBox.bmp" "$d/FieldB/ObjectBoxR.bmp"
  for o in Box RedGem GreenGem BlueGem SuperGem Field1 Field2; do echo "o $o" > "$d/Entity/$o.obj"; done
  echo "o Agent" > "$d/robot/Agent.obj"; echo "o CsBot" > "$d/robot/CsBot.obj"
  cat > "$d/Field.FD" <<F
<?xml version="1.0" encoding="utf-8"?>
<VirtualEnv xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
<World1>$(world)</World1>
<World2>$(world)</World2>
<Objects>
<EnvObjDesp><ID>1</ID><ObjFile>Box.obj</ObjFile><AppearTime>-1</AppearTime><DisappearTime>-1</DisappearTime></EnvObjDesp>
<EnvObjDesp><ID>2</ID><ObjFile>RedGem.obj</ObjFile><AppearTime>-1</AppearTime><DisappearTime>-1</DisappearTime></EnvObjDesp>
<EnvObjDesp><ID>3</ID><ObjFile>GreenGem.obj</ObjFile><AppearTime>-1</AppearTime><DisappearTime>-1</DisappearTime></EnvObjDesp>
<EnvObjDesp><ID>4</ID><ObjFile>BlueGem.obj</ObjFile><AppearTime>-1</AppearTime><DisappearTime>-1</DisappearTime></EnvObjDesp>
</Objects>
</VirtualEnv>
F
}

lib() { # id name namecn
  local id=$1
  mkdir -p "RSC/MapLib/$id" "RSC/Data/$id"
  cat > "$tmp/def.xml" <<L
<?xml version="1.0" encoding="utf-8"?>
<RSCMapLib xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
<MapID>$id</MapID><Name>$2</Name><NameCN>$3</NameCN>
<Maps><RSCMap><MapFile>$id\\Map1.CFA</MapFile><Name>Map1</Name></RSCMap></Maps>
<Status>Unregistered</Status>
</RSCMapLib>
L
  enc "$tmp/def.xml" "RSC/MapLib/$id/DEF.ML"
  printf 'Map1,%s Map 1\n' "$2" > "RSC/MapLib/$id/DEF.txt"
  cat > "$tmp/disp.xml" <<P
<?xml version="1.0" encoding="utf-8"?>
<MapPara xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
<OverheadCamPosition1><X>0</X><Y>3</Y><Z>-0.5</Z></OverheadCamPosition1><OverheadCamLookAt1><X>0</X><Y>0</Y><Z>0</Z></OverheadCamLookAt1>
<OverheadCamPosition2><X>0</X><Y>3</Y><Z>9.5</Z></OverheadCamPosition2><OverheadCamLookAt2><X>0</X><Y>0</Y><Z>10</Z></OverheadCamLookAt2>
</MapPara>
P
  enc "$tmp/disp.xml" "RSC/MapLib/$id/disp1.cse"
  rm -rf "$tmp/pack"; field "$tmp/pack"
  (cd "$tmp/pack" && rm -f ../pack.zip && zip -qr ../pack.zip .)
  enc "$tmp/pack.zip" "RSC/Data/$id/Map1.CFA"
}

lib RWA Advanced 高级组
lib RWB Preliminary 初级组
