/*
 * Exposes sections of the current language tree and republishes language changes: each change
 * pushes the new root into BindingObject and then raises EvChanged.
 */
using System;

namespace SpriteEditor
{
	class LanguageProvidingService
	{
		private EditorLanguage language;

		/// <summary>
		/// Each accessor reads language.Root on every call, so callers see whatever root is current
		/// at that moment.
		/// </summary>
		public EditorLanguageRoot Texts { get { return this.language.Root; } }
		public EditorLanguageGeneral General { get { return this.language.Root.General; } }
		public EditorLanguagePanels Panels { get { return this.language.Root.Panels; } }
		public EditorLanguageMainWindow MainWindow { get { return this.language.Root.MainWindow; } }
		public EditorLanguageSubWindow SubWindow { get { return this.language.Root.SubWindows; } }
		public EditorLanguageCanvas Canvas { get { return this.language.Root.Canvas; } }
		public EditorLanguageTools Tools { get { return this.language.Root.Tools; } }
		public EditorLanguageAlerts Alerts { get { return this.language.Root.Alerts; } }
		//all the items are read-only and it's not supposed to be changed anyway.

		public BindingObject<EditorLanguageRoot> BindingObject { get; } = new BindingObject<EditorLanguageRoot>();
		public event Action EvChanged = () => {};

		public LanguageProvidingService(EditorLanguage language)
		{
			this.language = language;
			// set is subscribed before the forwarding handler, so BindingObject already holds the
			// new root when EvChanged listeners run.
			this.language.EvChanged += this.set;
			this.language.EvChanged += () => {
				this.EvChanged();
			};
			this.set();
		}

		private void set()
		{
			this.BindingObject.SetValue(this.language.Root);
		}
		
		public string GetActionString(Actions action)
		{
			string name = ActionNames.GetString(action);
			return this.language.Root.Actions.Get(name);
		}

		public string GetBlendModeString(BlendMode blendMode)
		{
			switch (blendMode)
			{
				case BlendMode.Normal: return this.language.Root.Canvas.BlendModes.Get("normal");
				case BlendMode.Multiply: return this.language.Root.Canvas.BlendModes.Get("multiply");
				// Blend modes other than Normal and Multiply return an empty string.
				default: return "";
			}
		}

		/// <summary>
		/// The order here, normal then multiply, is fixed in this list and is not read from the
		/// BlendMode values.
		/// </summary>
		public string[] GetBlendModeStrings()
		{
			return new string[]
			{
				this.language.Root.Canvas.BlendModes.Get("normal"),
				this.language.Root.Canvas.BlendModes.Get("multiply")
			};
		}
	}
}
