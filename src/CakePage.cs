// The cake-block page: the same as GamePage, with SceneBlocks laying out the pieces.
public class CakePage : GamePage {

    protected override void LayOut() {
        ShowFirstBlock();
        SceneBlocks.Instance.InitPartsCakeBlock();
    }
}
