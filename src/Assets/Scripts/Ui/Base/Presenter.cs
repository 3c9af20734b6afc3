/*
 * Presenter bound to a view of type H through attach and detach.
 */
namespace Assets.Scripts.Ui.Base
{
    public interface Presenter<H>
    {
        void AttachView(H view);

        void DetachView();
    }
}
