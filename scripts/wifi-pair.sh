#!/bin/bash
# Two Wi-Fi players on one machine: network namespaces hr1 (10.77.0.1) and hr2 (10.77.0.2) joined by a
# veth pair, broadcast 10.77.0.255. Nothing leaves the machine. Needs root and iproute2.
#   scripts/wifi-pair.sh up | down | run hr1|hr2 COMMAND...
set -e
case "$1" in
up)
	for n in 1 2; do ip netns add hr$n; ip -n hr$n link set lo up; done
	ip link add hr1v type veth peer name hr2v
	for n in 1 2; do
		ip link set hr${n}v netns hr$n
		ip -n hr$n addr add 10.77.0.$n/24 broadcast 10.77.0.255 dev hr${n}v
		ip -n hr$n link set hr${n}v up
	done ;;
down)
	ip netns del hr1 2>/dev/null || true
	ip netns del hr2 2>/dev/null || true ;;
run)
	ns=$2; shift 2
	exec ip netns exec "$ns" "$@" ;;
*)
	echo "usage: $0 up | down | run hr1|hr2 COMMAND..." >&2; exit 2 ;;
esac
