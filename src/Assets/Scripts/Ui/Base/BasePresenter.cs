/*
 * Keeps one view reference for a presenter: AttachView sets it, DetachView clears it, and
 * GetUiResolution passes the call to the attached view.
 */
using Utils.Subscriber;

namespace Assets.Scripts.Ui.Base
{
	public class BasePresenter<T> : Presenter<T> where T : BaseViewContract
	{
		private T view;

		public BasePresenter()
		{
		}

		public void AttachView(T view)
		{
			this.view = view;
		}

		public void DetachView()
		{
			view = default(T);
		}

		public bool isViewAttached()
		{
			return view != null;
		}

		public T GetView()
		{
			return view;
		}

		/// <summary>
		/// Dereferences the view directly, so it throws when no view is attached.
		/// </summary>
		public IRxHttpResolution GetUiResolution()
		{
			return view.GetUiResolution();
		}
	}
}
