/// <summary>
/// Identifies the player's aircraft types as twenty-six named constants. BoeingP26Peashooter is 0
/// and the default, and AH64DApacheLongbow is 25.
/// </summary>
public enum AircraftKind {
    BoeingP26Peashooter, GrummanF4FWildcat, GrummanF3F, AradoAr195, ArsenalDelanne10,
    GrummanF6FHellcat, GrummanF9FCougar, B17EFlyingFortress, MartinB10, MartinB57Canberra,
    LockheedP38Lightning, BristolBeaufighter, CurtissP36Hawk, NakajimaKi43, DouglasB18Bolo, B25Mitchell,
    P51Mustang, P61BlackWidow, XP55Ascender, F86F25Sabre, P82TwinMustang, deHavillandVampire, Su34Fullback,
    KF88WhiteTiger, BeechcraftModel17Staggerwing, AH64DApacheLongbow
}
