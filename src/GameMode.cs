/*
 * Picks the classic layout or the colour-block layout with piece silhouettes.
 */
namespace JigsawPro {

    public enum GameMode {
        Classic,
        ColorBlock
    }
}
