/* Stand-in for Windows' user32.dll, built as libuser32.so: the two calls with which the help
   button brings a running help viewer to the front. There is no Windows window manager to ask,
   so both report success. */
int ShowWindow(void *window, unsigned int command)
{
  return 1;
}

int SetForegroundWindow(void *window)
{
  return 1;
}
