// Small working replacement for NativeUI's big messages: a shard is shown by printing it.
using System;

namespace NativeUI
{
    public class BigMessageThread
    {
        public static BigMessageThread MessageInstance { get; } = new BigMessageThread();

        public void ShowSimpleShard(string title, string subtitle, int duration)
        {
            Console.WriteLine("*** " + title + " *** " + subtitle);
        }
    }
}
