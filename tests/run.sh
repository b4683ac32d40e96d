#!/usr/bin/env bash
# Builds the solution filter that CI builds, starts a private PostgreSQL 15 on localhost:5435,
# runs every test and stops the server again.
set -euo pipefail
cd "$(dirname "$0")/.."
PGBIN=${PGBIN:-/usr/lib/postgresql/15/bin}
PGDATA=$(mktemp -d /tmp/pellato-pg.XXXXXX)
chown postgres "$PGDATA"
as_pg() { if [ "$(id -un)" = postgres ]; then "$@"; else runuser -u postgres -- "$@"; fi; }
stop() { as_pg "$PGBIN/pg_ctl" -D "$PGDATA/data" -m fast stop >/dev/null 2>&1 || true; rm -rf "$PGDATA"; }
trap stop EXIT
as_pg "$PGBIN/initdb" -D "$PGDATA/data" -U postgres --auth=trust -E UTF8 --locale=C.UTF-8 >/dev/null
as_pg "$PGBIN/pg_ctl" -D "$PGDATA/data" -w -l "$PGDATA/log" \
  -o "-p 5435 -c listen_addresses=localhost -k $PGDATA" start >/dev/null
dotnet build Pellato.ci.slnf -nologo -v q
dotnet test Pellato.ci.slnf --no-build -nologo -v q "$@"
