/// <summary>
/// Opens and closes an overlay blur, with a settable OverlayAnimations provider.
/// </summary>
public interface IOverlayBlurProvider {
  OverlayAnimations OverlayAnimationsProvider { get; set; }
  void OpenBlur();
  void CloseBlur();
}
