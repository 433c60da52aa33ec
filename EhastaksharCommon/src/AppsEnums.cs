/*-*********************  Module Accessibility Rights  *********************-*/
namespace EhastaksharCommon
{
    public enum AccessRight
    {
        View,
        Insert,
        Update,
        Delete,
        Maker,
        Checker
    }
    public delegate void ChangeAppStatus(object p_vobjStatus);

    /* Status CLogHandler.WriteLog reports when an entry went to the file instead
       (2: database route failed, 3: event log route failed) */
    public enum enumStatus
    {
        WriteToLog = 2,
        FailEventLog = 3
    }

    public enum Conditions
    {
        NONE,
        EQUALS,
        BEGINWITH,
        ENDWITH,
        CONTAIN,
        BETWEEN
    }
    /* Database Operation are allowed to done with in inherited database layer [ + Additional Operation Types as Syatem will Expand ]
       Insert, Update, Delete */
    public enum DBOperation
    {
        Insert,
        Update,
        Delete,
        Select
    }
    public enum DateFormat
    {
        ShortDate,
        LongDate
    }
    public enum InputTypes
    {
        NONE,
        ALL,
        FIXED,
        DYNAMIC
    }
    public enum EhastaksharCommonModules
    {
        Ehastakshar = 1
    }
    
    /* Modes in which User Control can work */
    public enum FormOperation
    {
        None, View, Add, Delete, Modify
    }
    /* Controls Different kinds of Menu which are possible on Menu Form */
    public enum MenuType
    {
        Form,
        WindowListForm
    }
    public enum SearchSelectionModes
    {
        SINGLE_SELECTION,
        MULTI_SELECTION
    }
    public enum SearchTypes
    {
        NONE,
        CLIENT,
        GROUP,
        CUSTODIAN,
        FAMILY,
        SCRIP,
        PAN
    }
}
