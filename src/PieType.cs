namespace Sunburst
{
    /// <summary>
    /// The kind of a ring segment: the four design principles, then the implementation smells,
    /// then the architecture smells. Every ring of one chart slice shares its root's type.
    /// </summary>
    public enum PieType
    {
        ABS,
        ENC,
        MOD,
        HIE,

        LM,
        CM,
        LPL,
        LI,
        LS,
        CC,
        VMC,
        ECB,
        MN,
        DC,
        MD,

        ACD,
        AUD,
        AAI,
        AGC,
        AFC,
        ASF,
        ADS
    }
}
