// Stand-in for NGUI's UISlicedSprite (own code written from the game's callers, not NGUI's source): a sprite drawn
// in nine slices; with no art it is a plain UISprite.
public class UISlicedSprite : UISprite {
}
