@echo off
rem Stand-in installer served by the docsportal stand-in's updater (stubs/docsportal/server.py).
echo Console installer %*
