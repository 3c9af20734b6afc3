/*
 * View contract that supplies the IRxHttpResolution handling request errors for its UI.
 */
using Assets.Scripts.Domain.Repository;
using UniRx;
using Utils.Subscriber;

namespace Assets.Scripts.Ui.Base
{
    public interface BaseViewContract
    {
        IRxHttpResolution GetUiResolution();
    }
}
