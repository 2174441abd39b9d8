/*
 * Camera provider while a comic panel plays: the panel draws itself, so the game camera is held
 * where it is until the sequence reverts to the default provider.
 */
public class ComicPanelCameraProvider : InactiveCameraProvider
{
}
