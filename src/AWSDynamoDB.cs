/*
 * Talks to DynamoDB synchronously through one client that is made on first use. CreateTables makes
 * the tables listed in a Resources JSON file. The other methods save the current user as one item
 * whose nested data are JSON strings, redeem a coupon with a conditional update, or scan every
 * user record to build the endless ranking. Each request method first calls ChangeServerState(1)
 * on DB.Instance.USER and then reports through its success or fail callback. DDbDefaultSuccess and
 * DDbDefaultFail call ChangeServerState(2); DDbDefaultFail also opens a notice popup.
 */
using System.Collections.Generic;
using System.Linq;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's server: user records, coupons and the endless ranking on DynamoDB. The endpoint comes
/// from the DYNAMODB_ENDPOINT setting. Each call waits for the reply and then runs its callback on
/// the caller's thread.
/// </summary>
public class AWSDynamoDB
{
    /// <summary>
    /// Stays null until Client first reads it, then holds the same client.
    /// </summary>
    AmazonDynamoDBClient client;

    AmazonDynamoDBClient Client
    {
        get
        {
            if (client == null)
            {
                AmazonDynamoDBConfig config = new AmazonDynamoDBConfig();
                // The endpoint is read only once, when the client is built, so changing the
                // variable later has no effect.
                config.ServiceURL = System.Environment.GetEnvironmentVariable("DYNAMODB_ENDPOINT");
                client = new AmazonDynamoDBClient(new BasicAWSCredentials("game", "game"), config);
            }
            return client;
        }
    }

    // Creates the tables of Resources/Tables/DynamoTables that are missing and waits until they are active.
    public void CreateTables()
    {
        // Each entry must carry "TableName" and "HashKey" strings.
        JsonData tables = JsonMapper.ToObject((Resources.Load("Tables/DynamoTables") as TextAsset).text);
        for (int i = 0; i < tables.Count; i++)
        {
            string tableName = (string)tables[i]["TableName"];
            string hashKey = (string)tables[i]["HashKey"];
            try
            {
                CreateTableRequest request = new CreateTableRequest();
                request.TableName = tableName;
                // The key is a string hash key with no sort key, so only that one attribute needs
                // a definition.
                request.KeySchema = new List<KeySchemaElement> { new KeySchemaElement(hashKey, KeyType.HASH) };
                request.AttributeDefinitions = new List<AttributeDefinition> { new AttributeDefinition(hashKey, ScalarAttributeType.S) };
                request.BillingMode = BillingMode.PAY_PER_REQUEST;
                Client.CreateTableAsync(request).GetAwaiter().GetResult();
            }
            catch (ResourceInUseException)
            {
            }

            // Polls every 20 ms, with no time limit, until the table is ACTIVE. A table that
            // already existed also passes through here.
            while (Client.DescribeTableAsync(tableName).GetAwaiter().GetResult().Table.TableStatus != TableStatus.ACTIVE)
            {
                System.Threading.Thread.Sleep(20);
            }
        }
    }

    public void DdbSaveUserInfo(System.Action success, System.Action fail, bool b = false)
    {
        UserInfo user = DB.Instance.USER;
        user.ChangeServerState(1);

        PutItemRequest request = new PutItemRequest();
        request.TableName = "UserInfo";
        request.Item = new Dictionary<string, AttributeValue>();
        // PutItem replaces any item with the same key, so every attribute is written on each save
        // and nothing is merged.
        request.Item["GoogleID"] = new AttributeValue { S = user.UserDatas.GoogleID };
        // The nested user data are stored as JSON strings, not as DynamoDB maps.
        request.Item["UserDatas"] = new AttributeValue { S = jJSON.ToJSON(user.UserDatas) };
        request.Item["UserHaveProperty"] = new AttributeValue { S = jJSON.ToJSON(user.UserHaveProperty) };
        request.Item["UserHaveMonsterList"] = new AttributeValue { S = jJSON.ToJSON(user.UserHaveMonsterList) };
        request.Item["UserWaveDeckList"] = new AttributeValue { S = jJSON.ToJSON(user.UserWaveDeckList) };
        request.Item["UserHaveRewardBoxCnt"] = new AttributeValue { S = jJSON.ToJSON(user.UserHaveRewardBoxCnt) };
        request.Item["UserHaveTreasure"] = new AttributeValue { S = jJSON.ToJSON(user.UserHaveTreasure) };
        request.Item["UserEndlessInfoData"] = new AttributeValue { S = jJSON.ToJSON(user.UserEndlessInfoData) };
        request.Item["GettedMonsterList"] = new AttributeValue { S = jJSON.ToJSON(user.GettedMonsterList) };
        request.Item["UserGoogleName"] = new AttributeValue { S = user.UserGoogleName };
        // The endless code is also stored as a number attribute of its own, so the ranking scan
        // can read it without parsing UserEndlessInfoData.
        request.Item["ChallengeEndlessCode"] = new AttributeValue { N = user.UserEndlessInfoData.ChallengeEndlessCode.ToString() };

        try
        {
            Client.PutItemAsync(request).GetAwaiter().GetResult();
        }
        catch (System.Exception e)
        {
            // On failure only fail runs; success is skipped.
            Debug.Log("DdbSaveUserInfo failed: " + e.Message);
            fail();
            return;
        }
        success();
    }

    // Answers the coupon's type once and marks the coupon used; fails with "NoCoupon", "UsedCoupon"
    // or the error's message.
    public void DdbGetCoupon(string number, System.Action<string> success, System.Action<string> fail)
    {
        DB.Instance.USER.ChangeServerState(1);

        Dictionary<string, AttributeValue> key = new Dictionary<string, AttributeValue>();
        key["CouponNum"] = new AttributeValue { S = number };

        string couponType = null;
        string reason = null;
        try
        {
            GetItemRequest getRequest = new GetItemRequest();
            getRequest.TableName = "Coupon";
            getRequest.Key = key;
            // A consistent read sees a coupon that was just used as used.
            getRequest.ConsistentRead = true;
            Dictionary<string, AttributeValue> coupon = Client.GetItemAsync(getRequest).GetAwaiter().GetResult().Item;

            // A missing coupon comes back as a null or empty item.
            if (coupon == null || coupon.Count == 0)
            {
                reason = "NoCoupon";
            }
            else if (coupon["Used"].BOOL == true)
            {
                // A coupon item with no "Used" attribute throws KeyNotFoundException instead, and
                // that exception's message becomes the reason.
                reason = "UsedCoupon";
            }
            else
            {
                UpdateItemRequest useRequest = new UpdateItemRequest();
                useRequest.TableName = "Coupon";
                useRequest.Key = key;
                useRequest.UpdateExpression = "SET Used = :used";
                // The update succeeds only while Used is still false. If two redemptions both read
                // an unused coupon, only one passes; the other gets
                // ConditionalCheckFailedException and the reason "UsedCoupon".
                useRequest.ConditionExpression = "Used = :unused";
                useRequest.ExpressionAttributeValues = new Dictionary<string, AttributeValue>();
                useRequest.ExpressionAttributeValues[":used"] = new AttributeValue { BOOL = true };
                useRequest.ExpressionAttributeValues[":unused"] = new AttributeValue { BOOL = false };
                Client.UpdateItemAsync(useRequest).GetAwaiter().GetResult();
                // The type is read only after the update has succeeded, so a redemption that
                // failed never yields a type.
                couponType = coupon["CouponType"].S;
            }
        }
        catch (ConditionalCheckFailedException)
        {
            reason = "UsedCoupon";
        }
        catch (System.Exception e)
        {
            reason = e.Message;
        }

        // Exactly one of the two callbacks runs, whatever happened above.
        if (reason != null)
        {
            fail(reason);
        }
        else
        {
            success(couponType);
        }
    }

    // Fills User.UserEndlessTopRankerData with every saved user, most endless progress first.
    public void DdbGetEndlessTopRanker(System.Action success, System.Action fail)
    {
        UserInfo user = DB.Instance.USER;
        user.ChangeServerState(1);

        List<Dictionary<string, AttributeValue>> records = new List<Dictionary<string, AttributeValue>>();
        try
        {
            Dictionary<string, AttributeValue> startKey = null;
            do
            {
                ScanRequest request = new ScanRequest();
                request.TableName = "UserInfo";
                // Only the name and the endless code are fetched for each user.
                request.ProjectionExpression = "UserGoogleName, ChallengeEndlessCode";
                request.ExclusiveStartKey = startKey;
                ScanResponse reply = Client.ScanAsync(request).GetAwaiter().GetResult();
                records.AddRange(reply.Items);
                // The last page has no LastEvaluatedKey, which ends the loop. Every page is added
                // before the key is checked.
                startKey = reply.LastEvaluatedKey;
            } while (startKey != null && startKey.Count > 0);
        }
        catch (System.Exception e)
        {
            Debug.Log("DdbGetEndlessTopRanker failed: " + e.Message);
            fail();
            return;
        }

        // Ranks are 1-based positions after a stable descending sort. Codes 12, 30, 12 give 30
        // rank 1, then the two 12s ranks 2 and 3 in scan order.
        user.UserEndlessTopRankerData = records
            .OrderByDescending(record => int.Parse(record["ChallengeEndlessCode"].N))
            .Select((record, i) => new EndlessRankerData
            {
                EndlessRank = i + 1,
                NickName = record["UserGoogleName"].S,
                EndlessScore = int.Parse(record["ChallengeEndlessCode"].N)
            })
            .ToList();
        success();
    }

    public void DDbDefaultSuccess()
    {
        // Only resets the server state; nothing is shown.
        DB.Instance.USER.ChangeServerState(2);
    }

    public void DDbDefaultFail()
    {
        UserInfo user = DB.Instance.USER;
        user.ChangeServerState(2);

        // The popup comes from Resources; its ClickOk destroys it. Localization entries are looked
        // up by key and then by the user's language index.
        GameObject noticeObj = Object.Instantiate(Resources.Load("UI/PopupCommonNotice")) as GameObject;
        PopupCommonNotice notice = noticeObj.GetComponent<PopupCommonNotice>();
        notice.LabelName.text = Localization.dictionary["NOTICE"][user.UserLenguage];
        notice.LabelDescript.text = Localization.dictionary["ServerFail"][user.UserLenguage];
    }
}
