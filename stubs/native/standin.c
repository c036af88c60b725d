/* Stand-in for the translator (Agilent.Translator.exe) and the help viewer (VsaHelpViewer.exe).
   Native, so that the process keeps its own name under Mono: it appends its command line to
   <its own file name>.log beside itself, then waits until it is killed. */
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int main(int argc, char **argv)
{
  char path[PATH_MAX];
  ssize_t length = readlink("/proc/self/exe", path, sizeof path - 5);
  if (length < 0)
    return 1;
  strcpy(path + length, ".log");
  FILE *log = fopen(path, "a");
  if (log == NULL)
    return 1;
  for (int i = 1; i < argc; i++)
    fprintf(log, i > 1 ? " %s" : "%s", argv[i]);
  fputc('\n', log);
  fclose(log);
  for (;;)
    pause();
}
