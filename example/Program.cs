// The example host: loads the story scene, then reads one command a line (see README.md) until the input ends.
Commands.Start();
string line;
while ((line = System.Console.ReadLine()) != null)
    Commands.Run(line);
