/*
 * Maps a JSON user object to typed properties; each JsonProperty names the camelCase key, so the
 * C# names can differ from the names in the JSON.
 */
using System;
using Newtonsoft.Json;

namespace ClickSocketDaemon.Models {
  public class HsUser {
    [JsonProperty("userId")]
    public string UserId { get; set;}
    [JsonProperty("roomKey")]
    public string RoomKey { get; set;}
    [JsonProperty("admin")]
    public bool? Admin { get; set;}
    [JsonProperty("email")]
    public string Email { get; set;}
    [JsonProperty("orgName")]
    public string OrgName { get; set;}
    [JsonProperty("updatedAt")]
    public DateTime UpdatedAt { get; set;}
    [JsonProperty("settings")]
    public HsUserSettings Settings { get; set;}
    /// <summary>
    /// Kept as raw text, unlike UpdatedAt, which Json.NET must parse into a DateTime.
    /// </summary>
    [JsonProperty("createdAt")]
    public string CreatedAt { get; set;}
    [JsonProperty("id")]
    public string Id { get; set;}
  }
}
