/*
 * Numbers the commands HttpCommandListener accepts. The listener finds a member by adding COMMAND_
 * in front of the cmd parameter and ignoring case, so renaming a member changes the URL that
 * outside systems must send.
 */
namespace Lorvolin.Bus.Asx.FW.HttpCommandLib
{
    /// <summary>
    /// Commands an outside system sends to the program over HTTP.
    /// </summary>
    public enum HttpCommandType
    {
        COMMAND_UNKNOWN = 0,
        COMMAND_IMAGE_RELAY = 1,
        COMMAND_MULTI_DISPLAY = 2,
        COMMAND_GROUP_DISPLAY = 3,
        COMMAND_SEQ_DISPLAY = 4,
        COMMAND_SEQ_CLOSE = 5,
        COMMAND_SEQ_PAUSE = 6,
        COMMAND_SEQ_RESTART = 7,
        COMMAND_APP_CLOSE = 8,
        COMMAND_SHUT_DOWN = 9,
        COMMAND_RESTART = 10,
        COMMAND_ALARM_FRAME = 11,
        COMMAND_WORLD_MAP_DEC = 12,
        COMMAND_WALL_MAP_DEC = 13,
        COMMAND_MERRY_GO_ROUND_DEC = 14,
        COMMAND_AUTO_GROUP = 15,
        COMMAND_ASSISTANT_DEC = 16,
        COMMAND_TIME_ADJUST = 17,
        COMMAND_GOLIVE = 18,
        COMMAND_SEEK_PAUSE = 19,
        COMMAND_SEEK_STOP = 20,
        COMMAND_DISP_ALARM = 21,
    }
}
