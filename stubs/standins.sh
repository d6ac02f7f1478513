#!/bin/bash
# 代役サービス stubs/StandIn (Twitter の API・Mastodon のインスタンス・お絵かき掲示板の代わり) を
# https://localhost:5443 で起動し、与えられたコマンドを実行してからサービスを止める。終了コードはコマンドのもの。
# 使い方: stubs/standins.sh <コマンド> [引数...]
set -e
# 同時に走らせたときは順番に (ポートとビルド先が一つなので)。サービスとコマンドにはこのロックを渡さない
exec 9<"${BASH_SOURCE[0]}"
flock 9
dir="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)/StandIn"
cert="$dir/.cert"
# localhost の自己署名証明書 (無いときだけ作る) を Mono に信頼させる
if [ ! -f "$cert/cert.pem" ]; then
    mkdir -p "$cert"
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
        -keyout "$cert/key.pem" -out "$cert/cert.pem" 2>/dev/null
fi
cert-sync --user "$cert/cert.pem" >/dev/null
! curl -sk -o /dev/null https://localhost:5443/ || { echo "https://localhost:5443 は既に使われています。" >&2; exit 1; }
out=$(dotnet build "$dir" -c Release -nologo -v q 2>&1 9<&-) || { echo "$out" >&2; exit 1; }
dotnet "$dir/bin/Release/net10.0/StandIn.dll" --urls https://localhost:5443 \
    --Kestrel:Certificates:Default:Path="$cert/cert.pem" --Kestrel:Certificates:Default:KeyPath="$cert/key.pem" \
    --Boards:oekaki=oekaki-pass 9<&- &
pid=$!
# プログラムの Twitter API ルートを代役に向ける (App.config の appSettings file=、終わったら消す)
app="$(dirname "$dir")/../TegakiDat/bin/Debug/net48"
mkdir -p "$app"
echo '<appSettings><add key="TwitterApiRoot" value="https://localhost:5443/twitter/" /></appSettings>' > "$app/standin.config"
trap 'kill $pid 2>/dev/null; wait $pid 2>/dev/null; rm -f "$app/standin.config"' EXIT
# 応答するまで待つ (最長 30 秒、サービスが落ちたらそこで終わる)
for i in $(seq 60); do
    curl -sk -o /dev/null https://localhost:5443/icon.png && break
    kill -0 $pid
    sleep 0.5
done
curl -sfk -o /dev/null https://localhost:5443/icon.png
set +e
"$@" 9<&-
exit $?
