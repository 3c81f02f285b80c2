# ZWheel, its four plug-ins, the stand-in for user32/shell32 (stubs/) and the tests.
#   make        build everything into bin/ (plug-ins into bin/Plugin/)
#   make test   build, then run the tests (needs an X display: DISPLAY)
#   make run    build, then start ZWheel on the current X display with the stand-in
BIN   := $(CURDIR)/bin
XUNIT := $(or $(NUGET_PACKAGES),$(HOME)/.nuget/packages)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe

.PHONY: all test run
all: $(BIN)/libuser32.so $(BIN)/libshell32.so
	dotnet build tests/ZWheel.Tests -nologo -v q

$(BIN)/libuser32.so: stubs/user32.c
	mkdir -p $(BIN) && gcc -shared -fPIC -O2 -Wall -o $@ $< -lX11 -lXtst -lpthread -ldl

$(BIN)/libshell32.so: stubs/shell32.c
	mkdir -p $(BIN) && gcc -shared -fPIC -O2 -Wall -o $@ $< -ldl

test: all
	MONO_IOMAP=all LD_LIBRARY_PATH=$(BIN) mono $(XUNIT) $(BIN)/ZWheel.Tests.dll -noshadow

run: all
	MONO_IOMAP=all LD_LIBRARY_PATH=$(BIN) mono $(BIN)/ZWheel.exe
