/*
 * Declares the shared event-argument classes and handler delegates, plus internal enums for log
 * level, map and SD-card status, message kind, wizard page and tool type. The argument classes add
 * no members to EventArgs, so handlers receive only the sender.
 */
namespace IxlaDex
{
    public class DataAvailableEventArgs : System.EventArgs
    {
    }

    public class ExtractionProgressEventArgs : System.EventArgs
    {
    }

    public class MissingVolumeEventArgs : System.EventArgs
    {
    }

    public class NewFileEventArgs : System.EventArgs
    {
    }

    public class NewVolumeEventArgs : System.EventArgs
    {
    }

    public class PasswordRequiredEventArgs : System.EventArgs
    {
    }

    /// <summary>
    /// Each delegate pairs with one argument class above, in the usual sender-plus-arguments event
    /// shape.
    /// </summary>
    public delegate void DataAvailableHandler(object sender, DataAvailableEventArgs e);

    public delegate void ExtractionProgressHandler(object sender, ExtractionProgressEventArgs e);

    public delegate void MissingVolumeHandler(object sender, MissingVolumeEventArgs e);

    public delegate void NewFileHandler(object sender, NewFileEventArgs e);

    public delegate void NewVolumeHandler(object sender, NewVolumeEventArgs e);

    public delegate void PasswordRequiredHandler(object sender, PasswordRequiredEventArgs e);

    /// <summary>
    /// Each enum member has an explicit integer, so values cast to or from int keep the same
    /// meaning even if members are reordered.
    /// </summary>
    internal enum Log_Status
    {
        Info = 0,
        Fail = 1,
        Debug = 2,
    }

    internal enum MAP_STATUS
    {
        EMPTY = 0,
        MAP_IS_UPDATE = 1,
        MAP_OUT_DATE = 2,
        KEY_EXPIRED = 3,
    }

    internal enum MsgType
    {
        WARNING = 0,
        ERROR = 1,
        NOTIFY = 2,
    }

    internal enum Page
    {
        WELCOMEPAGE = 0,
        FLASHPAGE = 1,
        CHECKPAGE = 2,
        KEYPAGE = 3,
        COPYPAGE = 4,
        FLASH2_PAGE = 5,
        FAILED_PAGE = 6,
    }

    internal enum SD_STATUS
    {
        EMPTY = 0,
        HAS_TAG = 1,
        HAS_DEVICE_INFO = 2,
        NO_SPACE = 3,
    }

    internal enum ToolType
    {
        ANDROID_2STEP = 0,
        FLASH_4STEP = 1,
        REMOVABLE = 2,
    }
}
