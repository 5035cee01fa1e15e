#!/bin/bash
# Certificates for the SMTP stand-in (stubs/SmtpStandIn), which stands in for the mail server of EmailHelper:
# creates a CA and a server certificate (SAN localhost, 127.0.0.1) in $STANDIN_CERT_DIR (default
# /var/lib/eigenbeleg-standins, outside git) unless they exist, and makes the system and Mono trust the CA.
# Idempotent; needs root (writes /usr/local/share/ca-certificates). Needs openssl, ca-certificates, mono (cert-sync).
set -e
DIR=${STANDIN_CERT_DIR:-/var/lib/eigenbeleg-standins}
mkdir -p "$DIR"
cd "$DIR"
if [ ! -f ca.crt ] || [ ! -f ca.key ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -keyout ca.key -out ca.crt \
    -subj "/CN=EigenbelegToolAlpha stand-in CA" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null
  rm -f server.pfx
fi
if [ ! -f server.pfx ]; then
  openssl req -newkey rsa:2048 -nodes -sha256 -keyout server.key -out server.csr -subj "/CN=localhost" 2>/dev/null
  # DNS:127.0.0.1 beside IP:127.0.0.1: Mono's TLS (btls) checks a host given as an IP against the DNS names only
  printf 'subjectAltName=DNS:localhost,IP:127.0.0.1,DNS:127.0.0.1\nbasicConstraints=CA:FALSE\nkeyUsage=digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\n' > server.ext
  openssl x509 -req -sha256 -days 3650 -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -out server.crt -extfile server.ext 2>/dev/null
  # PBE-SHA1-3DES and a SHA-1 MAC: the PKCS#12 form Mono can read (OpenSSL 3 defaults to AES/PBKDF2)
  openssl pkcs12 -export -out server.pfx -inkey server.key -in server.crt -passout pass: \
    -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1
fi
CA=/usr/local/share/ca-certificates/eigenbeleg-standin-ca.crt
if ! cmp -s ca.crt "$CA" || [ ! -f .cert-synced ]; then
  cp ca.crt "$CA"
  update-ca-certificates >/dev/null 2>&1
  cert-sync --quiet /etc/ssl/certs/ca-certificates.crt
  touch .cert-synced
fi
echo "stand-in certificates in $DIR (CA trusted as $CA)"
