/*
 * The form that hosts the wizard's pages, one at a time and in their order, above an etched line
 * and the Back, Next, Finish and Cancel buttons. Showing a page raises its SetActive, where the page
 * chooses the buttons. Next and Back raise the page's WizardNext or WizardBack and move on unless
 * the page cancels. Finish raises WizardFinish on every page and closes only when every page's
 * close flag allows it. Cancel, or closing the window any other way, raises QueryCancel on the
 * pages. Closing disposes the pages, which ends their threads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Wizard.Controls;

namespace CallaTor.SoftPhone.GUI.ConfigurationWizard
{
	public class WizardSheet : Form
	{
		private WizardBasePage[] pages;
		private int current = -1;
		private bool finished;
		private Button backButton, nextButton, finishButton, cancelButton;

		public WizardSheet(params WizardBasePage[] pages)
		{
			this.pages = pages;
			Text = "CallaTor 8602 Configuration Wizard";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(512, 408);

			Panel pagePanel = new Panel();
			pagePanel.Bounds = new Rectangle(0, 0, 512, 360);
			foreach (WizardBasePage page in pages)
			{
				page.Dock = DockStyle.Fill;
				page.Visible = false;
				pagePanel.Controls.Add(page);
			}
			Controls.Add(pagePanel);
			EtchedLine line = new EtchedLine();
			line.Bounds = new Rectangle(0, 360, 512, 4);
			Controls.Add(line);
			backButton = AddButton("< &Back", 176, delegate { Turn(-1); });
			nextButton = AddButton("&Next >", 256, delegate { Turn(1); });
			finishButton = AddButton("&Finish", 344, delegate { Finish(); });
			cancelButton = AddButton("Cancel", 424, delegate { Close(); });
			CancelButton = cancelButton;
		}

		private Button AddButton(string text, int x, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.Bounds = new Rectangle(x, 372, 75, 23);
			button.Click += click;
			Controls.Add(button);
			return button;
		}

		/// <summary>Back is never offered on the first page.</summary>
		public void SetWizardButtons(WizardButtons buttons)
		{
			backButton.Enabled = current > 0 && (buttons & WizardButtons.Back) != 0;
			nextButton.Enabled = (buttons & WizardButtons.Next) != 0;
			finishButton.Enabled = (buttons & WizardButtons.Finish) != 0;
		}

		public void WizardNextButtonEnabled(bool enabled)
		{
			nextButton.Enabled = enabled;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ShowPage(0);
		}

		private void ShowPage(int index)
		{
			if (current >= 0) pages[current].Visible = false;
			current = index;
			pages[current].Visible = true;
			pages[current].OnSetActive(new CancelEventArgs());
		}

		private void Turn(int step)
		{
			WizardPageEventArgs e = new WizardPageEventArgs();
			if (step > 0)
				pages[current].OnWizardNext(e);
			else
				pages[current].OnWizardBack(e);
			if (!e.Cancel) ShowPage(current + step);
		}

		private void Finish()
		{
			CancelEventArgs e = new CancelEventArgs();
			foreach (WizardBasePage page in pages) page.OnWizardFinish(e);
			foreach (WizardBasePage page in pages)
				if (!page.GetCloseFlag()) return;
			finished = true;
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!finished)
				foreach (WizardBasePage page in pages) page.OnQueryCancel(e);
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The focus leaves the pages first, so that no page validates a control on its way out.
			ActiveControl = cancelButton;
			foreach (WizardBasePage page in pages) page.Dispose();
			base.OnFormClosed(e);
		}
	}
}
