// Stand-in for the platform services that Phoenix.Api.Client (005) calls: one ASP.NET Core app that keeps every
// service's data in memory (Store) and answers the routes the 14 clients call, and no others.
using Phoenix.Platform.Api;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSingleton<Store>();
builder.Services.AddProblemDetails();
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);

var app = builder.Build();
app.UseExceptionHandler();
app.UseStatusCodePages();

// one call at a time: the store is plain collections
var gate = new SemaphoreSlim(1);
app.Use(async (context, next) =>
{
    await gate.WaitAsync();
    try { await next(); }
    finally { gate.Release(); }
});

app.MapUserEndpoints();
app.MapCommentEndpoints();
app.MapBidEndpoints();
app.MapOtherEndpoints();
app.Run();
