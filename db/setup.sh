# Installs, starts and prepares the MariaDB server that TimeZoneManager uses: run with sh as root,
# safe to run again. Each run reloads mysql.time_zone_name from the system's zoneinfo.
set -e
if ! command -v mariadbd >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
service mariadb start
mysql_tzinfo_to_sql /usr/share/zoneinfo | mariadb mysql
mariadb -e "ALTER USER root@localhost IDENTIFIED VIA mysql_native_password USING PASSWORD('') OR unix_socket"
