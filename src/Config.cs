/*
 * Holds the channel, game mode, theme and level that scenes share through sharedConfig.
 */
namespace JigsawPro {

    public class Config {

        public static Config sharedConfig;

        public string Channel;
        public GameMode GameMode;
        public int CurrentTheme;
        public int CurrentLevel;
    }
}
