/// <summary>
/// Lists twenty wingman kinds numbered 0 to 19; GrummanF4F is 19, and its number is unrelated to
/// AircraftKind values.
/// </summary>
public enum WingmanKind {
    P47Thunderbolt, F4UCorsair, FockeWulfFw190, AlbatrosDIII,
    XF5FSkyrocket, XP56BlackBullet, XF5U1Pancake, YakovlevYak9,
    XF85Goblin, SupermarineSpitfire, LockheedXFVI, McDonnellDouglasF4,
    XFY1Pogo, MesserschmittMe262, VoughtF7UCutlass, McDonnellDouglasF15Eagle,
    RyanST, A10Warthog, BoeingSikorskyRAH66Comanche, GrummanF4F
}
