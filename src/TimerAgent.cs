/*
 * Raises EvTick at the FPS rate from a thread-pool loop that polls a Stopwatch, sleeping 1 ms
 * between checks. Each tick passes the seconds since the previous tick. The fractional part of the
 * millisecond interval is carried between ticks, so the average spacing matches FPS. Handlers run
 * on that background thread, not on the UI thread.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace SpriteEditor
{
    internal class TimerAgent : IDisposable
    {
        public event Action<float> EvTick;

        public double FPS
        {
            get => fps;
            set
            {
                // Zero or negative values are ignored, keeping the previous rate.
                if (value > 0)
                {
                    fps = value;
                    // FPSが大きいほど呼び出し間隔が短い
                    // 1dの部分を、(1d / FPS / 1000d) (s) に直してから 1000d (ms) をかけて、1000dだけ残す
                    interval = 1d / fps * 1000d;
                }
            }
        }

        public bool IsRunning { get; private set; }

        Stopwatch sw = Stopwatch.StartNew();
        private double fps = 60;
        private double interval = 1d / 60 * 1000d;
        private double leftInterval;

        public void Dispose()
        {
            Stop();
        }

        // インターバルを超えたら、
        // インターバルにある程度の時間を足して、処理をカバーしつつ精度を維持させている
        // もし処理に時間がかかりすぎた場合は、インターバルを狭くして処理時間のギャップを後から埋めるように呼び出しを早くしてる
        public void Start()
        {
            IsRunning = true;
            loop();
        }
        public void Stop()
        {
            IsRunning = false;
        }

        private void loop()
        {
            Task.Run(() =>
            {
                long lastTime = sw.ElapsedMilliseconds;
                long nextTime = lastTime + (int)Math.Floor(interval);
                while (IsRunning)
                {
                    long now = sw.ElapsedMilliseconds;
                    if (now >= nextTime)
                    {
                        // Example at 60 FPS: an interval of 16.67 gives a 16 ms step with 0.67
                        // carried, then 17.33 gives a 17 ms step with 0.33 carried.
                        double floatInterval = interval + leftInterval;
                        int intInterval = (int)Math.Floor(floatInterval);
                        if (now >= nextTime + intInterval + 10 * 1000)
                        {
                            // 処理落ちなどによって呼び出しが10秒以上遅れている場合は、現在時刻から次の時刻を設定し直す
                            nextTime = now + (int)Math.Floor(interval);
                            leftInterval = 0;
                        }
                        else
                        {
                            // When the loop is only somewhat behind, nextTime still advances by
                            // one step, so ticks fire back to back until the schedule catches up.
                            nextTime += intInterval;
                            leftInterval = floatInterval - (double)intInterval;
                        }
                        // Rechecked so that a Stop landing after the loop condition still
                        // suppresses this tick.
                        if (!IsRunning)
                        {
                            break;
                        }
                        // The delta is the real elapsed time, e.g. 0.017 for a 17 ms gap, not the
                        // nominal interval.
                        EvTick?.Invoke((now - lastTime) / 1000f);
                        lastTime = now;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1);
                    }
                }
            });
        }
    }
}
