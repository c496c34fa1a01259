// 替身(stand-in):基础系统的用户接口,按旁边 users.json 中的用户回答 api/User/Info/?Account=…
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

WebApplication app = WebApplication.CreateBuilder(args).Build();
JsonElement[] users = JsonSerializer.Deserialize<JsonElement[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json")));

app.MapGet("/api/User/Info/", (string Account) =>
{
    JsonElement[] found = users.Where(user => user.GetProperty("Account").GetString() == Account).ToArray();
    return found.Length > 0
        ? Results.Json(new { Success = true, Data = found[0] }, JsonSerializerOptions.Default)
        : Results.Json(new { Success = false, Msg = $"账号 {Account} 不存在" }, JsonSerializerOptions.Default);
});

app.Run();
