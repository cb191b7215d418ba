/*
 * Starts the host, then runs standard input line by line until it ends or quit arrives, printing
 * each ArgumentException's message and carrying on.
 */
using System;

public static class Program {
    public static void Main() {
        GameHost.Start();
        string line;
        while ((line = Console.ReadLine()) != null) {
            try {
                if (!GameHost.Execute(line)) break;
            } catch (ArgumentException e) {
                Console.WriteLine(e.Message);
            }
        }
    }
}
