/*
 * Requests claims from the relative /bff/user endpoint and converts each entry into a Claim,
 * returning an empty list when the status is not a success.
 */
using System.Security.Claims;
using System.Text.Json;
using Phoenix.Base.Frontend.Dtos;

namespace Phoenix.Base.Frontend.Clients;

public class BffClient
{
    private readonly HttpClient _httpClient;
    
    public BffClient(HttpClient httpClient)
    {
        _httpClient = httpClient;
    }
    
    public async Task<List<Claim>> GetClaimsAsync()
    {
        var response = await _httpClient.GetAsync("/bff/user");

        if (!response.IsSuccessStatusCode)
        {
            return new List<Claim>();
        }
        
        var responseContent = await response.Content.ReadAsStringAsync();
        
        // Default serializer options match DTO member names case-sensitively. A JSON null body
        // gives no claims, and a null value becomes an empty claim value.
        var claims = JsonSerializer.Deserialize<List<BffClaimDto>>(responseContent) ?? new List<BffClaimDto>();

        // Return result
        return claims.Select(c => new Claim(c.type, c.value?.ToString() ?? "")).ToList();
    }
}
