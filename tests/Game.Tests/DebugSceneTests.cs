using System.Text.RegularExpressions;
using Xunit;

public class DebugSceneTests
{
    [Fact]
    public void MainLogicsSceneLogsHowOftenEachAIGradeComesUp()
    {
        string output = Session.RunAlone("wait 1", "--scene", "MainLogic");
        int total = 0;
        foreach (string grade in new[] { "bad", "good", "excellent", "perfect" })
        {
            Match m = Regex.Match(output, "^" + grade + "=(\\d+)$", RegexOptions.Multiline);
            Assert.True(m.Success, grade);
            total += int.Parse(m.Groups[1].Value);
        }
        Assert.Equal(100, total);
    }
}
