/* Stand-in for WPComm.dll under Mono: the one function 007's PosAutoCloseStore calls,
 * SendSettlementMsg(posId, showMsg, dsn). Mono maps WPComm.dll here (WELTERENWPServerStandard.dll.config).
 * There is no payment device to talk to: it records the settlement request as a line
 * "<local time> settlement register <posId> dsn <dsn>" appended to register<posId>.txt in the folder
 * $WPCOMM_DIR (default /tmp/welteren-wpcomm), and returns true, or false when it cannot write there.
 * showMsg is ignored (no message box). */
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>
#include <time.h>

unsigned char SendSettlementMsg(int nPosId, int bShowMsg, int dsn)
{
    const char *dir = getenv("WPCOMM_DIR");
    char path[4096], stamp[32];
    time_t now = time(NULL);
    FILE *f;
    if (!dir || !*dir)
        dir = "/tmp/welteren-wpcomm";
    mkdir(dir, 0777);
    snprintf(path, sizeof path, "%s/register%d.txt", dir, nPosId);
    if (!(f = fopen(path, "a")))
        return 0;
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(f, "%s settlement register %d dsn %d\n", stamp, nPosId, dsn);
    return fclose(f) == 0;
}
