/*
 * Saves a list, appends an item, saves one value apart, then prints the list file.
 */
#:project ../src/TgReply.csproj
using TgReply;

FileUtils.Save(new List<string> { "apple", "pear" }, "example.json");
FileUtils.Save("plum", "example.json");
FileUtils.SaveSingle("note", "example-single.json");
Console.WriteLine(string.Join(", ", FileUtils.GetAll<string>("example.json")));
