using Newtonsoft.Json;
using TELTATRO.Tenancy.Core;
using TELTATRO.Tenancy.Core.Model;
using TELTATRO.Tenancy.Core.Model.TenantProvioningResultParts;

namespace TELTATRO.Tenancy.Tests;

public class CoreTests
{
    [Fact]
    public void HealthCheckResult_IsHealthyOnlyWithValidatedTenantsAndNoExceptions()
    {
        var result = new HealthCheckResult { ValidatedTenantCodes = ["T1", "T2"] };
        Assert.True(result.IsHealthy);
        Assert.Equal("Validated Tenant: T1\nValidated Tenant: T2\n", result.ToString().ReplaceLineEndings("\n"));

        Assert.False(new HealthCheckResult().IsHealthy);
        Assert.Equal("", new HealthCheckResult().ToString());

        result.Exceptions.Add(new InvalidOperationException("T3 unreachable"));
        Assert.False(result.IsHealthy);
        Assert.StartsWith("EXCEPTION: System.InvalidOperationException: T3 unreachable", result.ToString().Split('\n')[2]);
    }

    [Fact]
    public void InboxMessage_PayloadBindsToTheCommandsType()
    {
        var requestID = Guid.NewGuid();
        var message = JsonConvert.DeserializeObject<ProvisioningInboxMessage>($$"""
            {"CommandName": "RequestNewTenantProvisioning", "RequestID": "{{requestID}}",
             "Payload": {"RequestID": "{{requestID}}", "Area": "hiLevel", "Domain": "cifSG", "Name": "Acme",
                         "ProjectedNumberOfInventoryItems": 250, "Unknown": 1 } }
            """)!;

        Assert.Equal(ProvisioningCommands.RequestNewTenantProvisioning, message.CommandName);
        var request = message.ToPayload<RequestNewTenantProvisioning>();
        Assert.Equal((requestID, "hiLevel", "cifSG", "Acme", 250), (request.RequestID, request.Area, request.Domain, request.Name, request.ProjectedNumberOfInventoryItems));
        Assert.Null(request.License);
        Assert.Null(request.ExternalIntegrationConfiguration);

        var reply = new ProvisioningInboxMessage
        {
            CommandName = ProvisioningCommands.TenantSchemaAppliedResult,
            Payload = new Dictionary<string, object> { ["TenantCode"] = "T1", ["WasSuccessful"] = true }
        }.ToPayload<TenantSchemaAppliedResult>();
        Assert.Equal(("T1", true, Guid.Empty), (reply.TenantCode, reply.WasSuccessful, reply.RequestID));

        Assert.Null(new ProvisioningInboxMessage().ToPayload<RequestNewTenantProvisioning>());
    }

    [Fact]
    public void ProvisioningResult_WritesAndReadsStatesAsNames()
    {
        var result = new TenantProvisioningResult { TenantCode = "T1", State = ProvisioningState.WaitingForSchemaApplication };
        result.Steps.Add(new ProvisioningStep { Name = "CreateDatabase", State = ProvisioningStepState.InProgress });

        string json = JsonConvert.SerializeObject(result);
        Assert.Contains("\"State\":\"WaitingForSchemaApplication\"", json);
        Assert.Contains("\"State\":\"InProgress\"", json);

        var read = JsonConvert.DeserializeObject<TenantProvisioningResult>(json.Replace("WaitingForSchemaApplication", "Failed"))!;
        Assert.Equal(ProvisioningState.Failed, read.State);
        Assert.Equal(("CreateDatabase", ProvisioningStepState.InProgress), (read.Steps.Single().Name, read.Steps.Single().State));
    }
}
