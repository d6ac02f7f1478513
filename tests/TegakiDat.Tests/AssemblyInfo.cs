using Xunit;

// setting.json などアプリケーションデータのファイルを共有するため、テストは順に走らせる
[assembly: CollectionBehavior(DisableTestParallelization = true)]
