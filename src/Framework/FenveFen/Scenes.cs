namespace FenveFen
{
    /// <summary>
    /// The game's scenes; each value is named like the scene it loads.
    /// </summary>
    public enum Scenes
    {
        MainMenu,
        Cabinet,
        Studio,
        Map,
        Shop,
        CoinShop,
        Push,
        Showroom,
        MiniGameMakeUp,
        MiniGameWardrobe,
        MiniGameTintamarresque,
        MiniGameRoulette,
        MiniGameMapHotel,
        MiniGameMapWedding,
        MiniGameMapCastle,
        MiniGameMapGhetto,
        MiniGameMapObservatory,
        MiniGameLombard,
        MiniGameCabinetWardrobe,
        MiniGameCabinetAlbum
    }
}
