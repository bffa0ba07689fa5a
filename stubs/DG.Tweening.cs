// Stand-in for the DOTween tweening library's namespace: checkparking only imports it and calls
// nothing, and a namespace needs one type to be seen from another assembly.
namespace DG.Tweening
{
    public static class DOTween { }
}
