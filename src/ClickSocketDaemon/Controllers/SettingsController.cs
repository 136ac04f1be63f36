/*
 * Loads the stored Hs account into the settings view and saves edits back. On success it confirms,
 * runs the saved callback and closes the view. On failure it logs the error and shows a message,
 * leaving the view open.
 */
using ClickSocketDaemon.Utils;
using ClickSocketDaemon.Views;
using ConvenientLib.Common.Utils;
using System;
using System.Windows.Forms;

namespace ClickSocketDaemon.Controllers
{
	public class SettingsController : ISettingsController
	{
		private ISettingsView _view;

		private Action _onSaved;

		public void SetView(ISettingsView view) => _view = view;

		public void Initialize()
		{
			var account = SettingsUtil.GetHsAccount();
			_view.Id = account.Id;
			_view.Pw = account.Pw;
		}

		public void CloseForm() => _view.Close();

		public void Save()
		{
			try
			{
				SettingsUtil.SaveHsAccount(_view.Id, _view.Pw);
				MessageBox.Show("저장되었습니다.");
				// The callback is null unless SetSavedAction was called, and it runs before the
				// view closes.
				_onSaved?.Invoke();
				_view.Close();
			}
			catch (Exception e)
			{
				LogUtils.Save(e.ToString());
				MessageBox.Show("저장에 실패했습니다: " + e.Message);
			}
		}

		public void SetSavedAction(Action onSaved)
		{
			_onSaved = onSaved;
		}
	}
}
