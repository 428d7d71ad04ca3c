namespace Diplomatie
{
    // The named codes that Graphic_LK and AI_DS use, with the values the rest of the code gives
    // them as literals.

    /// <summary>Menu pages (UI.checkPagePress, UI_LK.checkPagePress).</summary>
    enum EMenu { help = 2, score = 9, build = 11, trade = 12, select = 13 }

    /// <summary>Button B of the build bar gives build type B + 3, so the first type is 4.</summary>
    enum EHUD { building = 4 }

    /// <summary>Type 14 is the terraform, priced as action 2; the build bar ends before 18.</summary>
    enum EButtonBar { terraform = 14, end = 18 }

    /// <summary>Action codes of Data_EX.interact.</summary>
    enum EBuild { build = 0, terraform = 2, destroy = 3 }

    /// <summary>The kind sent with action 2: the ground it makes, land.</summary>
    enum EResource { land = 1 }

    /// <summary>The three gatherers.</summary>
    enum EAction { gatherer1 = 5, gatherer2 = 9, gatherer3 = 13 }

    enum EDeco { NOTHING = -1, HUT = 4 }

    /// <summary>The owner of an unowned tile.</summary>
    enum EPlayer { nobody = -1 }

    /// <summary>The players that Graphic colours as bandits and as nobody's.</summary>
    enum EConstant { bandit = 24, nobody = 25 }

    /// <summary>Graphic's _Display toggles between 0 and this.</summary>
    enum EDisplay { influence = 1 }

    /// <summary>The map-0 event that Text_LK gives a speaker.</summary>
    enum EDialog { begin_border = 24 }

    enum EBorder { select = 0 }

    /// <summary>The 4x1 panel of _HUD that the help page draws behind each section.</summary>
    enum EHut { panel = 0 }

    /// <summary>Little Kingdom's texts in Content/Language/text0, after the shared ones.</summary>
    enum EText
    {
        tTrade = 124, tBribe = 125,
        // Three labels: no treaty, alliance, fuse.
        treaty = 126,
        how_help = 129,
        help_hut1 = 130, help_hut2 = 131, help_hut3 = 132, help_hut4 = 133,
        help_hut21 = 134, help_hut22 = 135, help_hut31 = 136, help_hut32 = 137,
        help_hut41 = 138, help_hut42 = 139, help_hut51 = 140, help_hut52 = 141,
        // Three texts a build type (title, two lines), from type 0 to 17.
        build_info = 142
    }

    /// <summary>The game kind of a classic map.</summary>
    static class Gamekind { public const int Classic = 0; }

    /// <summary>Ground 0 is water.</summary>
    static class Ground { public const int Sea = 0; }

    /// <summary>The index of Player.getDecoNb that counts the tiles a player holds.</summary>
    static class DecoCount { public const int Tiles = 0; }
}
