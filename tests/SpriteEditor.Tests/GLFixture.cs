using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace SpriteEditor.Tests;

/// <summary>
/// The one GL context of the test run, made as the main window makes it: a form holding a zero-size
/// AdvancedGLControlForCanvas (the first GL control becomes GLPaint's main control), then GLPaint.Init().
/// A GL context is current on one thread only, so every GL test runs its body through Run, on the fixture's thread.
/// Tests that touch GL join the "GL" collection: [Collection("GL")] and a constructor taking GLFixture.
/// </summary>
public sealed class GLFixture : IDisposable
{
	private readonly BlockingCollection<Action> work = new();
	private Form? form;

	public GLFixture()
	{
		// Bodies that tests leave open keep their timer loops blocked on the pool until the GL thread pumps;
		// enough pool threads that they can't starve what a test waits for (the second start's accept).
		ThreadPool.GetMinThreads(out var workers, out var ports);
		ThreadPool.SetMinThreads(Math.Max(workers, 64), ports);
		var thread = new Thread(() => { foreach (var action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		Run(() =>
		{
			form = new Form();
			form.Controls.Add(new AdvancedGLControlForCanvas { Size = Size.Empty });
			form.CreateControl();
			GLPaint.Init();
		});
	}

	/// <summary>Runs the body on the GL thread and rethrows what it throws (failed asserts too).</summary>
	public void Run(Action body)
	{
		ExceptionDispatchInfo? error = null;
		using var done = new ManualResetEventSlim();
		work.Add(() =>
		{
			try { body(); }
			catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
			finally { done.Set(); }
		});
		done.Wait();
		error?.Throw();
	}

	public void Dispose()
	{
		Run(() => form?.Dispose());
		work.CompleteAdding();
	}
}

[CollectionDefinition("GL")]
public class GLCollection : ICollectionFixture<GLFixture>
{
}
