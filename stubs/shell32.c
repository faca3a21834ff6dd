/* Stand-in for Windows' shell32.dll, which no machine here has: built to libshell32.so so that
 * Mono's DllImport("shell32.dll") in Common.Util finds it. Only ShellExecute, which Util declares. */
#define _GNU_SOURCE
#include <fcntl.h>
#include <stdint.h>
#include <unistd.h>
#include <wordexp.h>

/* Runs lpFile with lpParameters (split as a shell would) in lpDirectory, without waiting for it.
 * As Windows' does, returns a value above 32 when it started the program, and 2 (file not
 * found) when it could not. lpOperation and nShowCmd have no meaning here. */
intptr_t ShellExecute(void *hwnd, const char *lpOperation, const char *lpFile,
                      const char *lpParameters, const char *lpDirectory, int nShowCmd)
{
    wordexp_t words = { .we_offs = 1 };
    int fds[2], failed;
    char byte;
    if (wordexp(lpParameters ? lpParameters : "", &words, WRDE_NOCMD | WRDE_DOOFFS) != 0)
        return 2;
    words.we_wordv[0] = (char *)lpFile;
    if (pipe2(fds, O_CLOEXEC) != 0)
        return 2;
    pid_t pid = fork();
    if (pid == 0)
    {
        /* The pipe closes on a successful exec; a failure writes to it. */
        if (lpDirectory == NULL || *lpDirectory == 0 || chdir(lpDirectory) == 0)
            execvp(lpFile, words.we_wordv);
        write(fds[1], "", 1);
        _exit(127);
    }
    close(fds[1]);
    failed = pid < 0 || read(fds[0], &byte, 1) > 0;
    close(fds[0]);
    wordfree(&words);
    return failed ? 2 : 33;
}
