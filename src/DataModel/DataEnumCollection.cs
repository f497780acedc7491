/*
 * Enumerations shared by the data model and managers: cue groupings, cue and firing kinds, fixed
 * per-module numbers for group firing, module and cube kinds, and which view a cue update is meant
 * for.
 */
using ZalbeRel.Managers;

namespace ZalbeRel.DataModel
{
    #region Cue Related Stuff
    /// <summary>
    /// One member for each block of four cue numbers from 1 to 24, numbered 0 to 5 in order.
    /// </summary>
    public enum CueGrouping { OneToFour = 0,
        FiveToEight = 1,
        NineToTwelve = 2,
        ThirteenToSixteen = 3,
        SeventeenToTwenty = 4,
        TwentyOneToTwentyFour = 5
    }

    // Cuetype is different then firing type!
    public enum CueType
    {
        Cube = 0,
        DMX = 1,
        Step = 2
    }

    public enum FiringType
    {
        Cue = 0,
        All = 1,
        Rapid = 2
    }
    /// <summary>
    /// The four DC24 enums give the same three ranges different numbers, so a value from one
    /// module's enum does not carry over to another module.
    /// </summary>
    public enum DC24WRapid
    {
        oneTo12 = 37,
        thirteenTo24 = 38,
        oneTo24 = 40
    }
    public enum DC24ARapid
    {
        oneTo12 = 29,
        thirteenTo24 = 30,
        oneTo24 = 31
    }
    public enum DC24RAll
    {
        oneTo12 = -8388769,
        thirteenTo24 = -8356001,
        oneTo24 = 32607
    }
    public enum DC24R_2All
    {
        oneTo12 = 186,
        thirteenTo24 = 187,
        oneTo24 = 188
    }
    #endregion

    /// <summary>
    /// No explicit values, so members are numbered 0 to 8 by position; reordering or inserting
    /// changes the number of existing members.
    /// </summary>
    public enum ModuleType
    {
        generic4,
        bilusocnDC24A,
        bc12R,
        emyplayBT12C,
        happinessDB12R,
        happinessDC24R,
        happinessDC24R_2,
        remoteMS12Q,
        stageliDC24W
    }

    public enum CubeType
    {
        BravovoShow,
        BravovoPro,
        DMX
    }

    /// <summary>
    /// Which views a cue change or selection comes from or goes to.
    /// </summary>
    public enum UpdateCueInterface
    {
        List,
        CueArea,
        Both
    }
}
