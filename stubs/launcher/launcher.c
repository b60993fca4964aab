/* Launcher for the tray program under Mono. Mono names a process after the runtime binary it
 * runs in (mono-sgen), where Windows names it after the program; the updater looks for the tray
 * program by its name, WellaBexDesktop. Built as bin/WellaBexDesktop, this runs the tray program
 * in its own process so named. Mono starts the programs that a program starts through the same
 * binary: those (AutoUpdate.exe) go on to the plain mono and keep their own names.
 *   gcc -o bin/WellaBexDesktop stubs/launcher/launcher.c $(pkg-config --cflags --libs mono-2)
 *   bin/WellaBexDesktop bin/WellaBexDesktop.exe
 */
#include <string.h>
#include <unistd.h>

int mono_main (int argc, char *argv []);

int main (int argc, char *argv [])
{
	if (argc > 1 && strstr (argv [1], "WellaBexDesktop.exe"))
		return mono_main (argc, argv);
	argv [0] = "mono";
	execvp ("mono", argv);
	return 127;
}
