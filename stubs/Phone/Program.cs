// The start: `dotnet run --project stubs/Phone`, then one command a line on stdin (see README).
using System;

namespace Phone
{
    static class Program
    {
        static void Main()
        {
            var phone = new PhoneDriver(Environment.GetEnvironmentVariable("DPBOX_STORAGE") ?? "phone-storage");
            Console.Write(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Console.Write(phone.Do(line));
            }
        }
    }
}
