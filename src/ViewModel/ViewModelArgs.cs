/*
 * Bundles the AppFactory with a BindManager created from it; every view model built from one
 * instance shares that BindManager.
 */
using SpriteEditor.Application;

namespace SpriteEditor.ViewModel
{
	// ビューモデル作るために毎回あれこれ渡すの煩雑なので、
	// コントロールファクトリでまとめて渡すことで受け渡しを簡略化。
	// なおアプリケーションクラスにファクトリ作らせると逆方向に参照持っちゃうので
	// ビューモデル側でファクトリ作成、ビューは受け取って全部一発渡しの形に。
	internal class ViewModelArgs
	{
		public readonly AppFactory App;
		public readonly BindManager BindManager;

		public ViewModelArgs(AppFactory factory)
		{
			App = factory;
			BindManager = new BindManager(factory);
		}
	}
}
