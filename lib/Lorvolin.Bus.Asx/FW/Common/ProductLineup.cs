namespace Lorvolin.Bus.Asx.FW.Common
{
    /// <summary>Product lineups by the number ConstantManager.Lineup gives them.</summary>
    public enum ProductLineup
    {
        /// <summary>The VR290 (ASM290) lineup.</summary>
        VR290 = ConstantManager.LineupValue.ASM290,
    }
}
