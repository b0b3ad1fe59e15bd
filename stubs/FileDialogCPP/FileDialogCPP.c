/* Stand-in for the native FileDialogCPP plugin (an operating-system file dialog): asks for the path on the terminal. */
#include <stdio.h>
#include <string.h>

static char ChosenPath[4096];

const char *OpenFileDialogCPP(void)
{
	printf("File path: ");
	fflush(stdout);
	if (fgets(ChosenPath, sizeof ChosenPath, stdin) == NULL)
		return NULL;
	ChosenPath[strcspn(ChosenPath, "\r\n")] = '\0';
	return ChosenPath[0] != '\0' ? ChosenPath : NULL;
}
