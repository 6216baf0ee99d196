#!/usr/bin/env bash
# Stand-in for the device's file system: lays out a working folder for the program.
# Mono takes a backslash as a plain character of a file name, so the device paths the code names
# are folders whose names hold backslashes: "\" (the device root, which Import scans),
# "\My Documents", "\Storage\My Documents" and "\Storage Card" (where Export writes), links from
# inside "\" to those three so that Import finds what Export wrote, and "file:" linked to "/" so
# that the change-log paths built from the assembly's file:/// code base land next to the program.
set -e
work=${1:?usage: layout.sh FOLDER}
mkdir -p "$work"
cd "$work"
mkdir -p '\' '\My Documents' '\Storage\My Documents' '\Storage Card' '\/Storage'
[ -e '\/My Documents' ] || ln -s '../\My Documents' '\/My Documents'
[ -e '\/Storage Card' ] || ln -s '../\Storage Card' '\/Storage Card'
[ -e '\/Storage/My Documents' ] || ln -s '../../\Storage\My Documents' '\/Storage/My Documents'
[ -e 'file:' ] || ln -s / 'file:'
