/*
 * Five output targets: ClipBoard, Excel, Word, PDF and SpacFL.
 */
namespace Selriro.ZalsaVik
{
    public enum eTipoGOut
    {
        ClipBoard,
        Excel,
		Word,
		PDF,
		SpacFL
    }
}
