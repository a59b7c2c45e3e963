/*
 * Holds the current style pack for one UI area and pushes it to registered callbacks. Bind
 * delivers the current pack immediately, the pack's EvChanged pushes it to every callback, and
 * Update swaps in a new pack.
 */
using SpriteEditor.DataTransferObject;
using System;
using System.Collections.Generic;

namespace SpriteEditor.ViewModel
{
	// 現在のテーマ値を取得するための型。
	// 変更値のカスタマイズ機能により渡されるValueオブジェクトは新規に生成されており、
	// かつテーマ変更時は直接Valueプロパティを書き換えるのでこのスタイルを採用。
	// ※Valueプロパティをセットしただけだとテーマ値変更イベントは飛ばないので、必ずBindメソッドで登録したコールバック内で呼ばれる用途を想定。
	// 図らずとも自動で初回コールされるので使い勝手も◎
	// テーマの取得元なので、どこからも参照される可能性がある。
	// 色やフォントはコントロールで参照値コピーして使われるはずなのでRelease必要なケースはないが、
	// ビューモデルに指定位置の色を渡す際は参照値を渡さず、値のコピーを行うようにする。
	// そのためそんな使われ方であればいいかもしれないが、本体のテーマ更新などを実現するため
	// RelweaseおよびBindによるライフタイム管理も一応やっておく。
	internal class ThemeAdapter<T> : IDisposable where T : SqStylePack
	{
		public ThemeAdapter(T pack)
		{
			this.pack = pack;
			this.pack.EvChanged += this.onPackChanged;
		}

		public void Dispose()
		{
			pack.Dispose();
		}


		/// <summary>
		/// The old pack is unsubscribed and disposed before the new one is hooked up; Update itself
		/// invokes no callback.
		/// </summary>
		public void Update(T pack)
		{
			this.pack.EvChanged -= this.onPackChanged;
			this.pack.Dispose();
			this.pack = pack;
			this.pack.EvChanged += this.onPackChanged;
		}

		public void Bind(object sender, Action<T> callback)
		{
			// Senders are dictionary keys compared with Equals, so a second Bind from the same
			// sender is ignored and the first callback is kept.
			if (callbacks.ContainsKey(sender))
				return;

			callbacks.Add(sender, callback);
			callbacks[sender](this.pack);   // 新規バインド発生時は初回バインドとして値を渡す。
		}

		public void Unbind(object sender)
		{
			callbacks.Remove(sender);
		}

		public T GetValue()
		{
			return pack;
		}

		private void onPackChanged()
		{
			foreach (var cb in callbacks.Values)
				cb(pack);
		}

		private Dictionary<object, Action<T>> callbacks = new Dictionary<object, Action<T>>();
		private T pack;
	}
}
