using Xunit;
namespace RaltaLia.Tests { public class SmokeTests { [Fact] public void Runs() { Assert.True(true); } } }
